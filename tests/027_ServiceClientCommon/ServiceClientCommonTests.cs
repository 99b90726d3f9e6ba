using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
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
    // Channels are process-wide and the service's port name is the same in every test: the
    // remoting tests of the command line (002) run in this collection too, never beside these.
    [Collection("IBardCLI remoting")]
    public class ServiceClientCommonTests
    {
        [Fact]
        public void ChannelConfiguratorRegistersItsChannelsAndAClientReachesTheServer()
        {
            IChannelConfigurator configurator = IBardChannelConfigurator.GetCurrentConfigurator(9091);

            IChannel client = configurator.ConfigureClientChannel();
            ChannelServices.RegisterChannel(client, false);
            Assert.Contains(client, ChannelServices.RegisteredChannels);

            // Under Mono the server channel has no Windows security descriptor, but it opens.
            IChannel server = configurator.ConfigureServerChannel("test server");
            ChannelServices.RegisterChannel(server, false);
            Assert.Contains(server, ChannelServices.RegisteredChannels);

            // A client's address (GetChannelUri) names the pipe the server channel listens on.
            var served = new CryptingProperties(new UserContext(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))), null);
            string uri = "CryptingProperties" + Guid.NewGuid().ToString("N");
            RemotingServices.Marshal(served, uri);
            try
            {
                var reached = (CryptingProperties)Activator.GetObject(typeof(CryptingProperties), configurator.GetChannelUri(9091) + "/" + uri);
                Assert.True(RemotingServices.IsTransparentProxy(reached));
                Assert.False(reached.IsKeySet);
                Assert.False(reached.IsPathRemembered);
            }
            finally
            {
                RemotingServices.Disconnect(served);
                ChannelServices.UnregisterChannel(server);
                ChannelServices.UnregisterChannel(client);
            }
            Assert.DoesNotContain(server, ChannelServices.RegisteredChannels);
            Assert.DoesNotContain(client, ChannelServices.RegisteredChannels);
        }

        [Fact]
        public void ServiceAndGuiServerChannelsGetDifferentPortNames()
        {
            // The service's channel (9091) and the client's GUI callback channel, named as each end names it.
            int guiPort = IBardChannelConfigurator.GenerateGuiPort();
            Assert.NotEqual(IBardChannelConfigurator.GetCurrentConfigurator(9091).GetChannelUri(9091), IBardChannelConfigurator.GetCurrentConfigurator(guiPort).GetChannelUri(guiPort));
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
