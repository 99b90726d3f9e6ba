using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Channels;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication.Exceptions.CryptoExceptions;
using MiddleLayerSubsystems.Crypt;
using ServiceClientCommon;
using ServiceClientCommon.API;
using Utils;
using Xunit;

namespace Tests.ServiceClientCommon
{
    public class ServiceClientCommonTests
    {
        [Fact]
        public void ChannelConfiguratorRegistersAndUnregistersItsChannels()
        {
            IChannelConfigurator configurator = IBardChannelConfigurator.GetCurrentConfigurator(9091);
            Assert.Equal("ipc://localhost:9091", configurator.GetChannelUri(9091));

            IChannel client = configurator.ConfigureClientChannel();
            ChannelServices.RegisterChannel(client, false);
            Assert.Contains(client, ChannelServices.RegisteredChannels);
            ChannelServices.UnregisterChannel(client);
            Assert.DoesNotContain(client, ChannelServices.RegisteredChannels);

            // The server channel is an IPC pipe with a Windows security descriptor, a constructor
            // that Mono lacks: there the service's endpoint cannot be opened.
            if (Type.GetType("Mono.Runtime") != null)
            {
                Assert.Throws<MissingMethodException>(() => configurator.ConfigureServerChannel("test server"));
                return;
            }
            IChannel server = configurator.ConfigureServerChannel("test server");
            ChannelServices.RegisterChannel(server, false);
            Assert.Contains(server, ChannelServices.RegisteredChannels);
            ChannelServices.UnregisterChannel(server);
            Assert.DoesNotContain(server, ChannelServices.RegisteredChannels);
        }

        [Fact]
        public void TaskRunsUntilItsBestBeforeDate()
        {
            Assert.Equal(CheckTaskResult.Ok, new Task(DateTime.Now.AddHours(1)).CheckTask(null));
            Assert.Equal(CheckTaskResult.Postponed, new Task(DateTime.Now.AddHours(-1)).CheckTask(null));
        }

        [Fact]
        public void RememberedKeyIsTakenAgainAndAGoneKeyIsReported()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cfs-crypt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var context = new UserContext(Path.Combine(dir, "store"));
                string key = Path.Combine(dir, "galraRix.key");
                var properties = new CryptingProperties(context, null);

                properties.CreateNewKey(key, new byte[32], true);
                Assert.True(properties.IsKeySet);
                Assert.True(properties.IsPathRemembered);

                var next = new CryptingProperties(context, null);
                next.Reload();
                Assert.True(next.IsKeySet);

                File.Delete(key);
                Assert.Throws<CryptoException>(() => next.Reload());
                Assert.False(next.IsKeySet);

                next.DeletePathToAESKeyFile();
                next.Reload();
                Assert.False(next.IsPathRemembered);
                Assert.False(next.IsKeySet);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Serializable]
        private sealed class Task : APITask
        {
            public Task(DateTime bestBeforeDate) : base(bestBeforeDate)
            {
            }

            public override string Name => "test";

            public override void Run(IServiceAdministrator serviceAdministrator)
            {
            }
        }

        private sealed class UserContext : ILoggedUserContext
        {
            public UserContext(string store) { CryptingStoreKeyFilePath = store; }
            public string CryptingStoreKeyFilePath { get; }
            public string LoggedUserDirectory => null;
            public string UserTemporaryDir => null;
            public string ProfileDirPath => null;
            public string ProfileSyncPath => null;
            public string ProfileConfigurationFilePath => null;
            public string CrashRecoveryFilePath => null;
            public string UserTransferLogsDir => null;
            public string SynchronizationDatabaseFilename => null;
            public string SQLServerBackupFilePath => null;
            public string TransferTaskListHistoryFilePath => null;
            public string HomeRemoteDir => null;
            public string ProfileHash => null;
        }
    }
}
