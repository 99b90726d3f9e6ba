using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Utils;
using Xunit;

namespace Tests.SharedHelpers
{
    public class SharedHelpersTests
    {
        private class Credentials
        {
            public string Login;
            public char[] Password;

            public override bool Equals(object obj)
            {
                return EqualityHelper<Credentials>.Equals(this, obj, (a, b) => a.Login == b.Login && a.Password.SequenceEqual(b.Password));
            }

            public override int GetHashCode()
            {
                return EqualityHelper<Credentials>.GetHashCode(Login, Password);
            }
        }

        private class OtherCredentials : Credentials { }

        [Fact]
        public void EqualityHelper_ComparesByComparer_AndHashesCollectionsByContent()
        {
            var a = new Credentials { Login = "jan", Password = "secret".ToCharArray() };
            var b = new Credentials { Login = "jan", Password = "secret".ToCharArray() };
            var c = new Credentials { Login = "jan", Password = "other".ToCharArray() };

            Assert.True(a.Equals(b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            Assert.False(a.Equals(c));
            Assert.False(a.Equals(null));
            Assert.False(a.Equals("jan"));
            Assert.True(a.Equals(new OtherCredentials { Login = "jan", Password = "secret".ToCharArray() }));
        }

        [Fact]
        public void FileUtils_ZipsUnderTheGivenNames_AndGZipsTheContent()
        {
            string dir = Path.Combine(Path.GetTempPath(), "FileUtilsTests-" + Guid.NewGuid().ToString("N"));
            FileUtils.CreateDirectoryIfNotExists(dir);
            FileUtils.CreateDirectoryIfNotExists(dir);
            try
            {
                string first = Path.Combine(dir, "a.log");
                string second = Path.Combine(dir, "b.log");
                File.WriteAllText(first, "first log");
                File.WriteAllText(second, "second log");
                string zip = Path.Combine(dir, "pack.zip");

                FileUtils.CompressMultiZip(zip, new[] { first, second }, new[] { "general.log", "user.log" });

                using (var archive = new ZipArchive(File.OpenRead(zip), ZipArchiveMode.Read))
                {
                    Assert.Equal(new[] { "general.log", "user.log" }, archive.Entries.Select(e => e.FullName).ToArray());
                    using (var reader = new StreamReader(archive.GetEntry("user.log").Open()))
                        Assert.Equal("second log", reader.ReadToEnd());
                }

                byte[] gzip = FileUtils.CompressSingleGZip(first);
                using (var reader = new StreamReader(new GZipStream(new MemoryStream(gzip), CompressionMode.Decompress)))
                    Assert.Equal("first log", reader.ReadToEnd());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ExceptionUserNotifyPolicy_ShowsATypeOnceUntilCleared()
        {
            var policy = new ExceptionUserNotifyPolicy();
            var failure = new IOException("disk");

            Assert.True(policy.ShouldNotifyUser(failure));
            policy.PostExceptionRaised(failure);
            Assert.False(policy.ShouldNotifyUser(new IOException("again")));
            Assert.True(policy.ShouldNotifyUser(new InvalidOperationException()));
            Assert.True(policy.ShouldNotifyUser(null));

            policy.PostExceptionNotRaised(typeof(IOException));
            Assert.True(policy.ShouldNotifyUser(new IOException("after success")));
        }
    }
}
