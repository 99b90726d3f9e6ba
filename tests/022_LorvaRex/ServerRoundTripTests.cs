using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using BackupServer;
using IBardCore;
using IBardCore.Communication;
using IBardCore.Communication.WebServices;
using IBardCore.OnlineBackup;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.Crypt.MiddleLayerSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.Configuration;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using JalraNia.RemoteCommunication.Actions.Upload;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex;
using LorvaRex.RSync;
using LorvaRex.ServerActions;
using MiddleLayerSubsystems.Crypt;
using Moq;
using Tests.TransferEngine;
using Tests.WebServices;
using OnlineBackup;
using RalvoRix.Paths;
using Utils;
using Xunit;

namespace Tests.ServerRoundTrip
{
    /// <summary>
    /// The backup server stand-in (stubs/BackupServer), run in-process on free loopback ports with a
    /// store in the temp folder; the sign-in stand-in checks the passwords of its settings file.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "backup-server-" + Guid.NewGuid().ToString("N"));
        public readonly Server Server;
        public readonly int WebServicePort, RSyncPort;
        private readonly string previousAccounts = Environment.GetEnvironmentVariable("SSO_STANDIN_ACCOUNTS");

        public ServerFixture()
        {
            Directory.CreateDirectory(Folder);
            var settings = new ServerSettings
            {
                WebServicePort = FreePort(), RSyncPort = FreePort(), VersionServicePort = FreePort(),
                Accounts =
                {
                    new AccountSettings { Login = "anna@example.com", Password = "secret", Quota = 100 * 1024 * 1024 },
                    new AccountSettings { Login = "old@example.com", Password = "secret", Expired = true },
                }
            };
            string file = Path.Combine(Folder, "BackupServer.settings.xml");
            using (var stream = File.Create(file))
                new XmlSerializer(typeof(ServerSettings)).Serialize(stream, settings);
            Environment.SetEnvironmentVariable("SSO_STANDIN_ACCOUNTS", file);
            settings = ServerSettings.Load(file);
            WebServicePort = settings.WebServicePort;
            RSyncPort = settings.RSyncPort;
            Server = new Server(settings);
            Server.Start();
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Dispose();
            Environment.SetEnvironmentVariable("SSO_STANDIN_ACCOUNTS", previousAccounts);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Opens the connections of the RSync connector through a relay that counts the bytes the client
    /// sends, so a test can see how much an upload put on the wire.
    /// </summary>
    internal sealed class CountingTcpClientFactory : ITcpClientFactory
    {
        private long sent;

        public long Sent { get { return Interlocked.Read(ref sent); } }

        public void Reset() { Interlocked.Exchange(ref sent, 0); }

        public TcpClient CreateTcpClient(string destAddress, int destPort)
        {
            var relay = new TcpListener(IPAddress.Loopback, 0);
            relay.Start();
            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, ((IPEndPoint)relay.LocalEndpoint).Port);
            TcpClient inner = relay.AcceptTcpClient();
            relay.Stop();
            var server = new TcpClient(destAddress, destPort);
            Pump(inner.GetStream(), server.GetStream(), true, inner, server);
            Pump(server.GetStream(), inner.GetStream(), false, inner, server);
            return client;
        }

        private void Pump(NetworkStream from, NetworkStream to, bool count, TcpClient a, TcpClient b)
        {
            Task.Run(() =>
            {
                var buffer = new byte[64 * 1024];
                try
                {
                    int read;
                    while ((read = from.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (count)
                            Interlocked.Add(ref sent, read);
                        to.Write(buffer, 0, read);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                a.Close();
                b.Close();
            });
        }
    }

    public class ServerRoundTripTests : IClassFixture<ServerFixture>
    {
        private const string Sid = "S-1-5-21-1000-2000-3000";
        private readonly ServerFixture fixture;

        public ServerRoundTripTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// The service's log-on stack: OnlineBackupFeed over a Consumer on the addresses of the
        /// configuration section. The Consumer's constructor cannot run (under the test host there is no
        /// entry assembly for the client version), so it is made as 019's tests make it.
        /// </summary>
        private OnlineBackupFeed NewFeed(out Consumer tunnel, out IServersAddressing addressing)
        {
            var section = new ServersConfigurationSection { WsAddress = "http://127.0.0.1:" + fixture.WebServicePort + "/backup/OnlineBackup" };
            var serversAddressing = new RSWSServersAddressing(section);
            Consumer consumer = WebServiceTests.NewConsumer(serversAddressing, new Mock<IIB24Profiles>().Object);
            var feed = (OnlineBackupFeed)FormatterServices.GetUninitializedObject(typeof(OnlineBackupFeed));
            Set(feed, "tunnel", consumer);
            addressing = serversAddressing;
            tunnel = consumer;
            return feed;
        }

        /// <summary>An upload session of a user logged on to the stand-in, as the service opens one.</summary>
        private IRemoteActionSession LoggedOnUploadSession(out OnlineBackupFeed feed)
        {
            Consumer consumer;
            IServersAddressing addressing;
            feed = NewFeed(out consumer, out addressing);
            feed.LogOn(new PlainAuthCredentials("anna@example.com", Sid, "secret".ToCharArray()), null);
            return new ThrottledRSyncConnector(Sid, new CountingTcpClientFactory(), addressing, consumer).CreateIBardUploadRSyncSession();
        }

        private static RemoteActionsFactory Actions()
        {
            var providers = new Mock<IStreamDecoratorProviderFactory>();
            providers.Setup(p => p.GetProvider(It.IsAny<EncryptionType>())).Returns(new IdentityStreamDecoratorProvider());
            var compression = new Mock<AbstractPackageCompressionFeature>();
            compression.Setup(c => c.IsEnabled).Returns(false);
            return new RemoteActionsFactory(new Mock<ILoggedUserContext>().Object, providers.Object, compression.Object);
        }

        private static string Md5(byte[] content)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(content)).Replace("-", string.Empty).ToLowerInvariant();
        }

        [Fact]
        public void LogOnGivesSessionAndServersAndRefusesExpiredAccount()
        {
            Consumer consumer;
            IServersAddressing addressing;
            OnlineBackupFeed feed = NewFeed(out consumer, out addressing);

            LogOnReturnInformation info = feed.LogOn(new PlainAuthCredentials("anna@example.com", Sid, "secret".ToCharArray()), null);

            Assert.Equal(consumer.LocalSessionId, info.SessionId);
            Assert.Equal(new[] { "127.0.0.1:" + fixture.RSyncPort }, info.RSyncAddresses);
            Assert.True(info.VersioningAvailable);
            Assert.Equal("anna@example.com", feed.GetRootDirectory().Name);
            // The RSync connector signs its connection in with that session.
            var connector = new ThrottledRSyncConnector(Sid, new CountingTcpClientFactory(), addressing, consumer);
            IRemoteActionSession session = connector.CreateSingleActionSession();
            IAddRemoteAction folder = Actions().CreateAddNewFolderAction(feed.GetRootDirectory().Id, "logged", EncryptionType.NoEncryption);
            session.PerformAction(folder);
            Assert.Equal(folder.Id, feed.GetChild(feed.GetRootDirectory().Id, "logged", true).Id);

            OnlineBackupFeed expired = NewFeed(out consumer, out addressing);
            Assert.Throws<IBardCore.Communication.WebServices.AccountExpiredException>(
                () => expired.LogOn(new PlainAuthCredentials("old@example.com", Sid, "secret".ToCharArray()), null));
        }

        /// <summary>
        /// A folder that an upload task sends (022's UploadRemoteAction) gets only its id back, as
        /// AddDirectoryRemoteAction's; the session then goes on with the next action.
        /// </summary>
        [Fact]
        public void FolderUploadAndOverwriteTakeTheIdOnly()
        {
            OnlineBackupFeed feed;
            IRemoteActionSession session = LoggedOnUploadSession(out feed);
            RemoteActionsFactory actions = Actions();
            var description = new RemoteFileDescription(EncryptionType.NoEncryption, false, false);
            IAddRemoteAction add = actions.CreateAddRegularFileRemoteAction(feed.GetRootDirectory().Id, "photos", DateTime.UtcNow, 0, true, null, null, description);
            session.PerformAction(add);
            IUploadRemoteAction overwrite = actions.CreateOverwriteFileRemoteAction(add.Id, DateTime.UtcNow, 0, true, null, null, description);
            session.PerformAction(overwrite);

            Assert.Equal(add.Id, overwrite.Id);
            IAddRemoteAction inside = actions.CreateAddNewFolderAction(add.Id, "2024", EncryptionType.NoEncryption);
            session.PerformAction(inside);
            Assert.Equal(inside.Id, feed.GetChild(add.Id, "2024", true).Id);
        }

        /// <summary>
        /// In a two-way synchronization root a download (DownloadFileAction) and a two-way update
        /// (FileDownloadAction) send the same request and get the same answer, the content only.
        /// </summary>
        [Fact]
        public void DownloadsInATwoWayRootBringTheContentOnly()
        {
            OnlineBackupFeed feed;
            IRemoteActionSession session = LoggedOnUploadSession(out feed);
            RemoteActionsFactory actions = Actions();
            IAddRemoteAction root = actions.CreateAddNewFolderAction(feed.GetRootDirectory().Id, "shared-sync", EncryptionType.NoEncryption);
            session.PerformAction(root);
            session.PerformAction(actions.CreateAddTwoWaySynchronizationRootAction(root.Id));
            byte[] content = { 1, 2, 3, 4, 5 };
            IAddRemoteAction add = actions.CreateAddRegularFileRemoteAction(root.Id, "n.txt", DateTime.UtcNow, 0, false, "text/plain",
                new MemoryStream(content), new RemoteFileDescription(EncryptionType.NoEncryption, false, false));
            session.PerformAction(add);

            string downloaded = Path.Combine(fixture.Folder, "n.copy"), updated = Path.Combine(fixture.Folder, "n.updated");
            session.PerformAction(actions.CreateDownloadRemoteAction(add.Id, downloaded, DownloadActionFileOpenMode.CreateNew, EncryptionType.NoEncryption));
            session.PerformAction(actions.CreateUpdateAction(add.Id, updated, updated + ".tmp", DateTime.Now));
            IGetFileChecksumAction checksum = actions.CreateGetFileChecksumAction(add.Id);
            session.PerformAction(checksum);

            Assert.Equal(content, File.ReadAllBytes(downloaded));
            Assert.Equal(content, File.ReadAllBytes(updated));
            Assert.Equal(Md5(content), checksum.FileHash);
        }

        /// <summary>
        /// A restore whose content the key cannot decode (as with another key) fails and leaves the
        /// local file it was to overwrite as it was.
        /// </summary>
        [Fact]
        public void DownloadThatTheKeyCannotDecodeLeavesTheLocalFile()
        {
            OnlineBackupFeed feed;
            IRemoteActionSession session = LoggedOnUploadSession(out feed);
            IAddRemoteAction add = Actions().CreateAddRegularFileRemoteAction(feed.GetRootDirectory().Id, "undecodable.bin", DateTime.UtcNow, 0, false, "text/plain",
                new MemoryStream(new byte[21]), new RemoteFileDescription(EncryptionType.NoEncryption, false, false));
            session.PerformAction(add);
            var context = Mock.Of<ILoggedUserContext>(c => c.CryptingStoreKeyFilePath == Path.Combine(fixture.Folder, "key.path"));
            var key = new CryptingProperties(context, null);
            key.CreateNewKey(Path.Combine(fixture.Folder, "key"), new byte[32], false);
            var actions = new RemoteActionsFactory(context, new StreamDecoratorProviderFactory(key), new Mock<AbstractPackageCompressionFeature>().Object);
            string local = Path.Combine(fixture.Folder, "undecodable.bin");
            File.WriteAllText(local, "the user's file");

            Assert.ThrowsAny<Exception>(() => session.PerformAction(actions.CreateDownloadRemoteAction(add.Id, local, DownloadActionFileOpenMode.Translate, EncryptionType.Aes256)));
            Assert.Equal("the user's file", File.ReadAllText(local));
        }

        /// <summary>
        /// An upload task of 022 stores the file, a download brings the same bytes back, and a changed
        /// file sent over it goes as a delta (a fraction of its size on the wire) and makes a new version.
        /// </summary>
        [Fact]
        public void UploadDownloadAndDeltaUploadMakeVersions()
        {
            Consumer consumer;
            IServersAddressing addressing;
            OnlineBackupFeed feed = NewFeed(out consumer, out addressing);
            feed.LogOn(new PlainAuthCredentials("anna@example.com", Sid, "secret".ToCharArray()), null);
            var tcp = new CountingTcpClientFactory();
            var connector = new ThrottledRSyncConnector(Sid, tcp, addressing, consumer);
            IRemoteActionSession session = connector.CreateIBardUploadRSyncSession();
            RemoteActionsFactory actions = Actions();
            IAddRemoteAction addFolder = actions.CreateAddNewFolderAction(feed.GetRootDirectory().Id, "backup", EncryptionType.NoEncryption);
            session.PerformAction(addFolder);

            string file = Path.Combine(fixture.Folder, "a.bin");
            var content = new byte[1024 * 1024];
            new Random(3).NextBytes(content);
            File.WriteAllBytes(file, content);

            // The upload task as 022's transfer task factory builds it, for the folder just made.
            IUploadTransferTask task = TransferEngineTests.NewUploadTask(file, addFolder.Id, "galraRix://anna@example.com/backup", actions, new Mock<ITransferGroup>());

            task.Start(session);

            Assert.Equal(TransferStatus.Completed, task.Status);
            IRemoteFileData stored = feed.GetChild(addFolder.Id, "a.bin", true);
            Assert.Equal(content.Length, stored.Size);
            IGetFileChecksumAction checksum = actions.CreateGetFileChecksumAction(stored.Id);
            session.PerformAction(checksum);
            Assert.Equal(Md5(content), checksum.FileHash);

            string downloaded = Path.Combine(fixture.Folder, "a.copy");
            session.PerformAction(actions.CreateDownloadRemoteAction(stored.Id, downloaded, DownloadActionFileOpenMode.CreateNew, EncryptionType.NoEncryption));
            Assert.Equal(content, File.ReadAllBytes(downloaded));

            // A few bytes change in the middle: the upload sends the rest as copies of the stored blocks.
            for (int i = 0; i < 100; i++)
                content[500000 + i] ^= 0xff;
            File.WriteAllBytes(file, content);
            tcp.Reset();
            IUploadRemoteAction overwrite = actions.CreateOverwriteFileRemoteAction(stored.Id, DateTime.Now, 0, false, "application/octet-stream",
                File.OpenRead(file), new RemoteFileDescription(EncryptionType.NoEncryption, false, false));
            session.PerformAction(overwrite);

            Assert.True(tcp.Sent < content.Length / 10, "the changed file went whole: " + tcp.Sent + " bytes");
            Assert.Equal(2, feed.GetFileVersions(stored.Id).Count);
            File.Delete(downloaded);
            session.PerformAction(actions.CreateDownloadRemoteAction(stored.Id, downloaded, DownloadActionFileOpenMode.CreateNew, EncryptionType.NoEncryption));
            Assert.Equal(content, File.ReadAllBytes(downloaded));
        }

        /// <summary>
        /// A chunk larger than the part the server sends at once comes whole, so the chunks of a file
        /// read in order give its bytes.
        /// </summary>
        [Fact]
        public void ChunksLargerThanAServerPartGiveTheWholeFile()
        {
            Consumer consumer;
            IServersAddressing addressing;
            OnlineBackupFeed feed = NewFeed(out consumer, out addressing);
            feed.LogOn(new PlainAuthCredentials("anna@example.com", Sid, "secret".ToCharArray()), null);
            var connector = new ThrottledRSyncConnector(Sid, new CountingTcpClientFactory(), addressing, consumer);
            var content = new byte[3 * 1024 * 1024];
            new Random(5).NextBytes(content);
            IAddRemoteAction add = Actions().CreateAddRegularFileRemoteAction(feed.GetRootDirectory().Id, "chunked.bin", DateTime.UtcNow, 0, false, "application/octet-stream",
                new MemoryStream(content), new RemoteFileDescription(EncryptionType.NoEncryption, false, false));
            connector.CreateIBardUploadRSyncSession().PerformAction(add);
            var file = Mock.Of<JalraNia.FunctionalSubsystems.CachedFileSystem.IFile>(f => f.DatabaseId == add.Id && f.Size == content.Length && f.Encryption == EncryptionType.NoEncryption);
            var handle = Mock.Of<JalraNia.FunctionalSubsystems.CachedFileSystem.IFileSystemHandle>(h => h.GetElement() == file);
            var providers = Mock.Of<IStreamDecoratorProviderFactory>(p => p.GetProvider(EncryptionType.NoEncryption) == new IdentityStreamDecoratorProvider());

            IGetFileChunkRSyncSession chunks = connector.CreateDefaultGetFileChunkRSyncSession(handle, 1, providers);
            chunks.StartTransfer();
            const uint size = 2 * 1024 * 1024;
            byte[] received = chunks.GetFileChunk(0, size).Concat(chunks.GetFileChunk(size, size)).ToArray();
            chunks.EndTransfer();

            Assert.Equal(content, received);
        }

        /// <summary>
        /// A sharing link made through 022's REST client, at the address the log-on gave, comes back in
        /// the shared-by-me listing, and is gone from it once deleted.
        /// </summary>
        [Fact]
        public void SharingLinkIsListedAmongSharedFilesUntilDeleted()
        {
            Consumer consumer;
            IServersAddressing addressing;
            OnlineBackupFeed feed = NewFeed(out consumer, out addressing);
            feed.LogOn(new PlainAuthCredentials("anna@example.com", Sid, "secret".ToCharArray()), null);
            IAddRemoteAction folder = Actions().CreateAddNewFolderAction(feed.GetRootDirectory().Id, "linked", EncryptionType.NoEncryption);
            new ThrottledRSyncConnector(Sid, new CountingTcpClientFactory(), addressing, consumer).CreateSingleActionSession().PerformAction(folder);
            var urls = new Mock<IURLs>();
            urls.Setup(u => u.SharingLinkFormat).Returns("https://share.example/{0}");
            var client = new LorvaRex.EventServer.SpringApiClient(addressing, consumer, urls.Object);

            ISharingOutside link = client.CreateSharingOutside(folder.Id, "linked");

            IRemoteFileData listed = client.GetSharedByMe().Single(f => f.Id == folder.Id);
            Assert.Equal(link.SharingId, listed.SharedByLink.SharedId);
            Assert.Equal(link.SharingLink, "https://share.example/" + listed.SharedByLink.UrlHash);
            client.DeleteSharingOutside(link.SharingId);
            Assert.DoesNotContain(client.GetSharedByMe(), f => f.Id == folder.Id);
        }
    }
}
