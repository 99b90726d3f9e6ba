using System;
using System.IO;
using System.Linq;
using Utils;
using Xunit;

namespace Tests.Logging
{
    public class LoggingTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "LoggingTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void RollingLogWriter_ArchivesTheFileAtTheSizeLimitAndGoesOnInAFreshOne()
        {
            var writer = new RollingLogWriter(null, _dir, "client.log", 1, TimeSpan.MaxValue);
            string line = new string('x', 64 * 1024);
            for (int i = 0; i < 20; i++)
                writer.LogMessage(line, new object[0]);
            writer.LogMessage("last entry {0}", new object[] { 42 });

            string current = Path.Combine(_dir, "client.log");
            Assert.Equal(current, writer.GetCurrentPath());
            string[] archives = Directory.GetFiles(_dir, "client.*.log").Where(f => f != current).ToArray();
            Assert.Single(archives);
            Assert.True(new FileInfo(archives[0]).Length > 1024 * 1024);
            Assert.True(new FileInfo(current).Length < 1024 * 1024);
            Assert.Contains("last entry 42", ReadShared(current));
        }

        [Fact]
        public void RollingLogWriter_AppendsToAnExistingFileAndWritesPlainTextWithBracesAsItIs()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllText(Path.Combine(_dir, "client.log"), "earlier session\r\n");
            var writer = new RollingLogWriter(null, _dir, "client.log", 1, TimeSpan.MaxValue);
            writer.LogMessage("no {arguments} here", new object[0]);

            string text = ReadShared(Path.Combine(_dir, "client.log"));
            Assert.StartsWith("earlier session", text);
            Assert.Contains("no {arguments} here", text);
        }

        [Fact]
        public void Logger_WriteException_WritesTheExceptionWithItsInnerOneToTheUsersLog()
        {
            Logger.Initialize("service.log", Path.Combine(_dir, "shared"));
            var user = new UserContext(Path.Combine(_dir, "profile"));
            Exception error;
            try
            {
                throw new InvalidOperationException("outer failure", new IOException("disk gone"));
            }
            catch (Exception e)
            {
                error = e;
            }

            Logger.WriteException(user, error);

            string text = string.Concat(Directory.GetFiles(user.ProfileDirPath).Select(ReadShared));
            Assert.Contains("System.InvalidOperationException: outer failure", text);
            Assert.Contains("System.IO.IOException: disk gone", text);
            Assert.Contains(nameof(Logger_WriteException_WritesTheExceptionWithItsInnerOneToTheUsersLog), text);
        }

        private static string ReadShared(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        private sealed class UserContext : ILoggedUserContext
        {
            public UserContext(string profileDir) { ProfileDirPath = profileDir; }
            public string ProfileDirPath { get; }
            public string LoggedUserDirectory => ProfileDirPath;
            public string UserTemporaryDir => ProfileDirPath;
            public string ProfileSyncPath => ProfileDirPath;
            public string ProfileConfigurationFilePath => null;
            public string CrashRecoveryFilePath => null;
            public string UserTransferLogsDir => ProfileDirPath;
            public string SynchronizationDatabaseFilename => null;
            public string SQLServerBackupFilePath => null;
            public string TransferTaskListHistoryFilePath => null;
            public string CryptingStoreKeyFilePath => null;
            public string HomeRemoteDir => null;
            public string ProfileHash => "hash";
        }
    }
}
