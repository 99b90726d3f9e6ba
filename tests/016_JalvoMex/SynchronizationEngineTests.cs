using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CrashRecovery;
using CymeVel.DatabaseCommon;
using DatabaseCommonTools;
using IBardHighLevel.CrashRecovery.Factories;
using IBardHighLevel.SynchronizationDatabaseWrapper;
using JalraNia.Configuration;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.Crypt.MiddleLayerSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.RSync;
using JalvoMex;
using JalvoMex.CrashRecovery;
using LorvaRex;
using LorvaRex.ServerActions;
using LorvaRex.SourceAccess;
using LorvaRex.SourceAccess.CredentialsStoring;
using LorvaRex.SourceAccess.MountedDriveConnections;
using LorvaRex.TransferTasksManagement.TransferGrouping;
using LorvaRex.TransferTasksResore;
using Moq;
using RalvoRix.Paths;
using RSyncLib;
using RSyncLib.Actions;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages;
using Tests.TransferEngine;
using Utils;
using Utils.Chronic;
using WelvoDor;
using Xunit;

namespace Tests.SynchronizationEngine
{
    /// <summary>
    /// Plays the RSync server for the upload session of 022's transfer manager: each session the
    /// connector opens is a loopback connection whose server side stores uploads under new ids
    /// and overwrites by id, and records what it was asked and the content it got. A commit over
    /// another revision than ServerRevision goes to a conflict copy that the server names.
    /// </summary>
    internal sealed class RSyncPeer : IDisposable
    {
        private readonly List<Loopback> _loopbacks = new List<Loopback>();
        private long _nextId = 100;
        public readonly Dictionary<string, long> Files = new Dictionary<string, long>();
        public readonly List<string> Requests = new List<string>();
        public Action Hold = () => { };
        public long ServerRevision;

        public IRemoteActionSession Open()
        {
            var loopback = new Loopback();
            lock (_loopbacks)
                _loopbacks.Add(loopback);
            Task.Run(() => Serve(loopback.Server));
            return new LoopbackSession(loopback.Client);
        }

        private void Serve(PackageOrientedStream stream)
        {
            try
            {
                while (true)
                {
                    RawPackage package = stream.ReadPackage();
                    string request;
                    long id;
                    if (package.PackageType == (ushort)PackageTypes.AddDirectoryPackageV4)
                    {
                        var folder = new AddDirectoryPackageV4(package);
                        lock (Files)
                            Files[folder.FileName] = Interlocked.Increment(ref _nextId);
                        stream.SendPackage(new NumberValuePackage(Files[folder.FileName]));
                        lock (Requests)
                            Requests.Add("mkdir " + folder.FileName);
                        continue;
                    }
                    if (package.PackageType == (ushort)PackageTypes.AddFilePackageV6)
                    {
                        var add = new AddFilePackageV6(package);
                        Hold();
                        id = Interlocked.Increment(ref _nextId);
                        lock (Files)
                            Files[add.FileName] = id;
                        request = "add " + add.FileName;
                    }
                    else if (package.PackageType == (ushort)PackageTypes.CommitFile)
                    {
                        var commit = new CommitFilePackage(package);
                        lock (Files)
                            request = Files.Single(f => f.Value == commit.ElementId).Key;
                        if (commit.Revision != ServerRevision)
                        {
                            request = Path.GetFileNameWithoutExtension(request) + " (conflict 1)" + Path.GetExtension(request);
                            stream.SendPackage(new RevisionsConflictedPackage(request));
                            lock (Files)
                                Files[request] = Interlocked.Increment(ref _nextId);
                        }
                        id = Files[request];
                        request = "commit " + commit.Revision + " " + request;
                    }
                    else
                    {
                        id = new OverwriteFilePackageV6(package).FileId;
                        lock (Files)
                            request = "overwrite " + Files.Single(f => f.Value == id).Key;
                    }
                    stream.SendPackage(new NumberValuePackage(id));
                    var receiver = new RSyncReceiver();
                    var content = new MemoryStream();
                    IAsyncResult received = receiver.BeginReceive(content, new MemoryStream(), stream, null, null);
                    received.AsyncWaitHandle.WaitOne();
                    receiver.EndReceive(received);
                    if (request.StartsWith("commit"))
                        stream.SendPackage(new RevisionPackage(ServerRevision + 1, 1, 1));
                    else
                        stream.SendOk();
                    lock (Requests)
                        Requests.Add(request + " " + Encoding.UTF8.GetString(content.ToArray()));
                }
            }
            catch (Exception)
            {
                // The connection was closed.
            }
        }

        public void Dispose()
        {
            lock (_loopbacks)
                _loopbacks.ForEach(l => l.Dispose());
        }
    }

    /// <summary>
    /// The background synchronization as 012's ServiceFacade assembles it: the manager over 021's
    /// database, 022's transfer manager, task factory, statistics and source access, 003's crash
    /// recovery with 012's factory of two-way records (all on files in the test's folder); the remote
    /// folder is a mock of the queries facade that knows what the peer stored, and remote deletions
    /// are recorded with their revisions;
    /// the server's folder revisions and contents are what Revisions and Handles give, its files' hashes
    /// what Hashes gives.
    /// </summary>
    internal sealed class Engine : IDisposable
    {
        private readonly string _folder;
        private bool _transfersStarted;
        public readonly SQLiteSynchronizationDatabase Database;
        public readonly CrashRecoveryManager Recovery;
        public readonly TransferTasksManager Transfers;
        public readonly SynchronizationManager Manager;
        public readonly RSyncPeer Peer;
        public readonly List<string> RemoteDeletions = new List<string>();
        public Func<IFileRevision[], IFileRevision[]> Revisions = revisions => new IFileRevision[0];
        public Func<IBardVisualRemotePath, IFileSystemHandle> Handles = path => null;
        public Func<IBardVisualRemotePath, string> Hashes = path => "";

        public Engine(string folder, RSyncPeer peer)
        {
            _folder = folder;
            Peer = peer;
            var context = new Mock<ILoggedUserContext>().Object;
            string databasePath = Path.Combine(folder, "synch.dat");
            Database = new SQLiteSynchronizationDatabase(new LocalDatabaseCreationHandle(new LockableDatabase(), databasePath, 0),
                new SQLiteConnectionProvider(databasePath), "S-1-5-21-1");
            Recovery = new CrashRecoveryManager(new LocalDatabaseCreationHandle(new LockableDatabase(), Path.Combine(folder, "recovery.dat"), 0), context);

            var connector = new Mock<IRSyncConnector>();
            connector.Setup(c => c.CreateIBardUploadRSyncSession()).Returns(peer.Open);
            var providers = new Mock<IStreamDecoratorProviderFactory>();
            providers.Setup(p => p.GetProvider(It.IsAny<EncryptionType>())).Returns(new IdentityStreamDecoratorProvider());
            var actions = new RemoteActionsFactory(context, providers.Object, new Mock<AbstractPackageCompressionFeature>().Object);
            var statistics = new TransferTaskManagerStatistics(context, Path.Combine(folder, "logs-" + Guid.NewGuid().ToString("N")), connector.Object, actions,
                new Mock<ISidCredentials>().Object);
            statistics.Start();
            var gui = new Mock<IGuiDispatcher>();
            gui.Setup(g => g.GetGui(It.IsAny<GuiProviderContext>())).Returns(new Mock<IGuiProvider>().Object);
            // A profile past its first start: no one-time migration walk at Start.
            var profile = new ProfileConfiguration { SynchronizationVersion = 2 };
            Transfers = new TransferTasksManager(context, gui.Object, profile, Recovery, connector.Object, statistics);
            var handles = new SynchronizationDatabaseHandlesManager(Database);
            var tasksFactory = new TransferTasksFactory(RemoteFolder(peer, path => Handles(path)), null, Database, gui.Object, handles, actions, statistics, context);
            var credentials = new CredentialsStore(Enumerable.Range(1, 8).Select(i => (byte)i).ToArray(),
                Enumerable.Range(1, 24).Select(i => (byte)(i * 3)).ToArray(), Database);
            var sources = new SourceAccessManager(context, credentials, profile, Database);
            var transfersRecovery = new TransferTasksRecoveryFactory(sources, tasksFactory, Transfers, statistics, gui.Object);
            var recoveryFactory = new SynchronizationProcessRecoveryInfoFactory();
            Recovery.RegisterFactory(transfersRecovery);
            Recovery.RegisterFactory(recoveryFactory);
            Manager = new SynchronizationManager(sources, credentials, Database, Transfers, tasksFactory, statistics, handles, gui.Object,
                Recovery, recoveryFactory, new ChronMaster(), profile,
                new RemoteActionsStub(path => Handles(path), revisions => Revisions(revisions), (path, revision) => RemoteDeletions.Add(path.GetFileName() + " " + revision),
                    path => Hashes(path)), context, providers.Object);
            tasksFactory.Initialize(Manager);
            Recovery.RegisterFactory(new TwoWaySynchronizationRecoveryInfoFactory(null, Manager));
            recoveryFactory.SynchronizationManager = Manager;
            transfersRecovery.SynchronizationManager = Manager;
        }

        /// <summary>
        /// The remote folder (id 7) of every root, holding the files the peer has stored; the full
        /// facade's handles are the ones handles gives, where it gives one.
        /// </summary>
        private static IUserQueriesFacade RemoteFolder(RSyncPeer peer, Func<IBardVisualRemotePath, IFileSystemHandle> handles)
        {
            var folder = new Mock<IDirectory>();
            folder.Setup(f => f.DatabaseId).Returns((long?)7);
            folder.Setup(f => f.HasWritePrivilege).Returns(true);
            var handle = new Mock<IFileSystemHandle>();
            handle.Setup(h => h.GetElement(It.IsAny<RefreshPriority>())).Returns(folder.Object);
            handle.Setup(h => h.GetChildIfExists(It.IsAny<string>())).Returns((string name) =>
            {
                long id;
                lock (peer.Files)
                    if (!peer.Files.TryGetValue(name, out id))
                        return null;
                var file = new Mock<IFile>();
                file.Setup(f => f.DatabaseId).Returns((long?)id);
                return file.Object;
            });
            var queries = new Mock<IUserQueriesFacade>();
            var simplified = queries.As<ISimplifiedUserQueriesFacade>();
            simplified.Setup(q => q.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Returns(handle.Object);
            queries.Setup(q => q.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Returns((IBardVisualRemotePath path) => handles(path) ?? handle.Object);
            simplified.Setup(q => q.GetTwoWayStatus(It.IsAny<IBardVisualRemotePath>())).Returns(TwoWayStatus.Off);
            return queries.Object;
        }

        /// <summary>
        /// A backup root as the service stores it: a folder of the test's folder backed up into a
        /// remote folder of the same name (a two-way root's is the folder of id 7).
        /// </summary>
        public IBardLocalPath AddRoot(string name, bool twoWay = false)
        {
            IBardLocalPath root = IBardLocalPath.Wrap(Path.Combine(_folder, name));
            Directory.CreateDirectory(root.FullPath);
            Database.AddToSynchronizationAsRoot(root, IBardVisualRemotePath.Wrap("galraRix://?udir/" + name), new MountedDriveConnection().GetInfo(root),
                new RemoteFileDescription(false, false, false), false, LastTransferStatus.Synchronized, DateTime.Now, twoWay ? 7 : (long?)null, null, null, twoWay);
            return root;
        }

        public void Start()
        {
            Manager.Start();
            Transfers.StartTransferSessions();
            _transfersStarted = true;
        }

        public static IBardLocalPath Write(IBardLocalPath root, string name, string content, int minutesAgo = 10)
        {
            string path = Path.Combine(root.FullPath, name);
            File.WriteAllText(path, content);
            File.SetLastWriteTime(path, DateTime.Now.AddMinutes(-minutesAgo));
            return IBardLocalPath.Wrap(path);
        }

        /// <summary>
        /// Synchronizes the root now and waits until the uploads it queued have been sent (at
        /// least the given number of requests in all); returns the peer's requests.
        /// </summary>
        public string[] SynchronizeNow(IBardLocalPath root, int requests, SyncNowMode mode = SyncNowMode.Default)
        {
            Manager.SynchronizeNow(GuiProviderContext.InteractiveGui, root, mode);
            return WaitForRequests(requests);
        }

        public string[] WaitForRequests(int requests)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < end && (Peer.Requests.Count < requests || Transfers.Exists(t => t != null)))
                Thread.Sleep(50);
            lock (Peer.Requests)
                return Peer.Requests.ToArray();
        }

        public void Dispose()
        {
            Manager.Stop();
            if (_transfersStarted)
                Transfers.Shutdown();
            Recovery.Dispose();
            Database.Dispose();
        }
    }

    public class SynchronizationEngineTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "jalvomex-" + Guid.NewGuid().ToString("N"));
        private readonly RSyncPeer _peer = new RSyncPeer();

        public SynchronizationEngineTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            _peer.Dispose();
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// A root stored in the database is taken up at Start without a walk; synchronizing it now
        /// searches it: a new file is uploaded and recorded, a pass without changes sends nothing, a
        /// changed file overwrites the stored one. A second root is left alone.
        /// </summary>
        [Fact]
        public void SynchronizeNowUploadsNewAndUpdatesChangedFilesOfThatRoot()
        {
            using (var engine = new Engine(_folder, _peer))
            {
                IBardLocalPath root = engine.AddRoot("docs");
                IBardLocalPath other = engine.AddRoot("other");
                IBardLocalPath file = Engine.Write(root, "a.txt", "one");
                Engine.Write(other, "b.txt", "two");
                engine.Start();

                Assert.Equal(new[] { "add a.txt one" }, engine.SynchronizeNow(root, 1));
                Assert.Equal(LastTransferStatus.Synchronized, engine.Database.GetFileData(file).LastTransferStatus);
                Assert.Equal(new[] { "add a.txt one" }, engine.SynchronizeNow(root, 1));

                Engine.Write(root, "a.txt", "three", 5);
                Assert.Equal(new[] { "add a.txt one", "overwrite a.txt three" }, engine.SynchronizeNow(root, 2));
            }
        }

        /// <summary>
        /// A new folder of the root is created on the server before the files in it, in one pass.
        /// </summary>
        [Fact]
        public void NewSubfolderIsCreatedBeforeItsFiles()
        {
            using (var engine = new Engine(_folder, _peer))
            {
                IBardLocalPath root = engine.AddRoot("docs");
                Directory.CreateDirectory(Path.Combine(root.FullPath, "sub"));
                Engine.Write(root, Path.Combine("sub", "b.txt"), "two");
                engine.Start();

                Assert.Equal(new[] { "mkdir sub", "add b.txt two" }, engine.SynchronizeNow(root, 2));
            }
        }

        /// <summary>
        /// A file deleted here keeps its backup on a one-way root (the database marks it deleted
        /// locally) and is deleted on the server on a two-way root, with the server's revision while the
        /// server holds the content uploaded here (the upload records no revision), read from the server:
        /// the remote cache may still hold it as listed while its upload ran (revision 0).
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DeletedFileFollowsTheRootsRule(bool twoWay)
        {
            using (var engine = new Engine(_folder, _peer))
            {
                engine.Start();
                IBardLocalPath root = engine.AddRoot("docs", twoWay);
                engine.Manager.AddSynchronizationRoot(root, true, twoWay ? SynchronizationType.TwoWay : SynchronizationType.OneWay);
                IBardLocalPath file = Engine.Write(root, "a.txt", "one");
                engine.SynchronizeNow(root, 1);
                engine.Hashes = path => "f97c5d29941bfb1b2fdab0874906ab82";
                engine.Handles = path => Mock.Of<IFileSystemHandle>(h => h.GetElement() == Mock.Of<IFile>(f => f.Revision == 0) &&
                                                                         h.GetElement(RefreshPriority.High) == Mock.Of<IFile>(f => f.Revision == 4));

                File.Delete(file.FullPath);
                Assert.Equal(new[] { "add a.txt one" }, engine.SynchronizeNow(root, 1));

                if (twoWay)
                {
                    Assert.Equal(new[] { "a.txt 4" }, engine.RemoteDeletions);
                    Assert.False(engine.Database.FileExistsInDatabase(file));
                }
                else
                {
                    Assert.Empty(engine.RemoteDeletions);
                    Assert.Equal(LastTransferStatus.DeletedLocally, engine.Database.GetFileData(file).LastTransferStatus);
                }
            }
        }

        /// <summary>
        /// A changed file of a two-way root whose server revision is recorded is committed over that
        /// revision: another computer's edit came since, so the server names a conflict copy, which
        /// takes this content here and there; no recovery record is left.
        /// </summary>
        [Fact]
        public void ChangedTwoWayFileIsCommittedOverItsRevisionIntoAConflictCopy()
        {
            using (var engine = new Engine(_folder, _peer))
            {
                engine.Start();
                IBardLocalPath root = engine.AddRoot("docs", true);
                engine.Manager.AddSynchronizationRoot(root, true, SynchronizationType.TwoWay);
                IBardLocalPath file = Engine.Write(root, "a.txt", "one");
                engine.SynchronizeNow(root, 1);
                engine.Database.UpdateRevision(file, 3);
                _peer.ServerRevision = 4;

                Engine.Write(root, "a.txt", "two", 5);
                Assert.Equal(new[] { "add a.txt one", "commit 3 a (conflict 1).txt two" }, engine.SynchronizeNow(root, 2));
                Assert.Equal("two", File.ReadAllText(Path.Combine(root.FullPath, "a (conflict 1).txt")));
                SpinWait.SpinUntil(() => engine.Recovery.GetInfoCollection().Count == 0, 5000);
                Assert.Empty(engine.Recovery.GetInfoCollection());
            }
        }

        /// <summary>
        /// A file changed on the server in a two-way root is queued for update from a fresh listing
        /// of its folder (a cached one may predate the change), and the root takes the server's revision.
        /// A file that this computer uploaded (recorded without the server's revision) holds the
        /// server's content: it takes the server's revision and is not brought down again.
        /// A file new on the server comes down as a first update too (ignored by the local passes while it comes),
        /// counted with the server's size.
        /// A second pass queues them again: the queue refuses the repeats, and no record of them stays.
        /// </summary>
        [Fact]
        public void ServerChangeOfATwoWayRootIsQueuedForUpdate()
        {
            using (var engine = new Engine(_folder, _peer))
            {
                IBardLocalPath root = engine.AddRoot("docs", true);
                IBardLocalPath file = Engine.Write(root, "a.txt", "one");
                IBardLocalPath uploaded = Engine.Write(root, "b.txt", "two");
                foreach (IBardLocalPath path in new[] { file, uploaded })
                    engine.Database.AddToSynchronizationAsNonRoot(path, IBardVisualRemotePath.Wrap("galraRix://?udir/docs/" + path.GetFileName()),
                        LocalElementStatus.LocalFile, LastTransferStatus.Synchronized, File.GetLastWriteTime(path.FullPath), 8);
                IDirectory contents = Mock.Of<IDirectory>(d => d.Files == new[] { Mock.Of<IFile>(f => f.Name == "a.txt" && f.Revision == 5),
                                                             Mock.Of<IFile>(f => f.Name == "b.txt" && f.Revision == 6),
                                                             Mock.Of<IFile>(f => f.Name == "c.txt" && f.Revision == 7) } && d.Subdirectories == new IDirectory[0]);
                engine.Handles = path => Mock.Of<IFileSystemHandle>(h => h.GetContents(RefreshPriority.High) == contents &&
                                                                         h.GetElement() == Mock.Of<IFile>(f => f.Revision == 6 && f.Size == 3));
                engine.Hashes = path => path.GetFileName() == "b.txt" ? "b8a9f715dbb64fd5c56e7783c6820a61" : "";
                engine.Revisions = known => new IFileRevision[] { new FileRevision(7, 9) };
                engine.Manager.Start();

                engine.Manager.SynchronizeNow(GuiProviderContext.InteractiveGui, root);

                Assert.Contains(engine.Transfers.TasksList, t => t.LocalPath == file && t.Direction == TransferDirection.Download);
                Assert.DoesNotContain(engine.Transfers.TasksList, t => t.LocalPath == uploaded);
                Assert.Equal(3, engine.Transfers.TasksList.Single(t => t.LocalPath.GetFileName() == "c.txt").Size);
                Assert.Equal(6, engine.Database.GetFileData(uploaded).Revision);
                Assert.Equal(9, engine.Database.GetFolderData(root).Revision);
                engine.Manager.SynchronizeNow(GuiProviderContext.InteractiveGui, root);
                Assert.Equal(new[] { "a.txt", "c.txt" }, engine.Recovery.GetInfoCollection().Select(p => p.Key).OfType<UpdateTransferTaskRecoveryInfo>()
                    .Select(u => u.LocalPath.GetFileName()).OrderBy(n => n));
            }
        }

        /// <summary>
        /// A file of a two-way root changed here since it was recorded is not brought down over its edit
        /// when the server's changes: it is left to the local side, whose commit makes the conflict copy.
        /// </summary>
        [Fact]
        public void ServerChangeLeavesAFileChangedHereToTheLocalSide()
        {
            using (var engine = new Engine(_folder, _peer))
            {
                IBardLocalPath root = engine.AddRoot("docs", true);
                IBardLocalPath file = Engine.Write(root, "a.txt", "one");
                engine.Database.AddToSynchronizationAsNonRoot(file, IBardVisualRemotePath.Wrap("galraRix://?udir/docs/a.txt"),
                    LocalElementStatus.LocalFile, LastTransferStatus.Synchronized, File.GetLastWriteTime(file.FullPath), 8);
                Engine.Write(root, "a.txt", "two", 5);
                IDirectory contents = Mock.Of<IDirectory>(d => d.Files == new[] { Mock.Of<IFile>(f => f.Name == "a.txt" && f.Revision == 5) } &&
                                                             d.Subdirectories == new IDirectory[0]);
                engine.Handles = path => Mock.Of<IFileSystemHandle>(h => h.GetContents(RefreshPriority.High) == contents);
                engine.Revisions = known => new IFileRevision[] { new FileRevision(7, 9) };
                engine.Manager.Start();

                engine.Manager.SynchronizeNow(GuiProviderContext.InteractiveGui, root);

                Assert.Equal(TransferDirection.Upload, engine.Transfers.TasksList.Single(t => t.LocalPath == file).Direction);
            }
        }

        /// <summary>
        /// Folders of a two-way root deleted on the server go here with their unchanged files; a file
        /// changed here stays, and so does its folder.
        /// </summary>
        [Fact]
        public void FolderDeletedOnTheServerGoesWithItsUnchangedFiles()
        {
            using (var engine = new Engine(_folder, _peer))
            {
                IBardLocalPath root = engine.AddRoot("docs", true);
                foreach (string name in new[] { "gone", "kept" })
                {
                    IBardLocalPath folder = root.Combine(name);
                    Directory.CreateDirectory(folder.FullPath);
                    engine.Database.AddToSynchronizationAsNonRoot(folder, IBardVisualRemotePath.Wrap("galraRix://?udir/docs/" + name),
                        LocalElementStatus.LocalDirectory, LastTransferStatus.Synchronized, DateTime.Now, name == "gone" ? 8 : 9);
                    IBardLocalPath file = Engine.Write(folder, "a.txt", "one");
                    engine.Database.AddToSynchronizationAsNonRoot(file, IBardVisualRemotePath.Wrap("galraRix://?udir/docs/" + name + "/a.txt"),
                        LocalElementStatus.LocalFile, LastTransferStatus.Synchronized, File.GetLastWriteTime(file.FullPath), 10);
                }
                Engine.Write(root.Combine("kept"), "a.txt", "two", 5);
                engine.Revisions = known => new IFileRevision[] { new FileRevision(8, null), new FileRevision(9, null) };
                engine.Manager.Start();

                engine.Manager.SynchronizeNow(GuiProviderContext.InteractiveGui, root);

                Assert.False(Directory.Exists(root.Combine("gone").FullPath));
                Assert.False(engine.Database.FolderExistsInDatabase(root.Combine("gone")));
                Assert.Equal("two", File.ReadAllText(root.Combine("kept").Combine("a.txt").FullPath));
            }
        }

        /// <summary>
        /// A folder of a two-way root deleted on the server that keeps a file changed here is made
        /// again on the server, and the file goes up into it.
        /// </summary>
        [Fact]
        public void FolderDeletedOnTheServerThatKeepsAChangedFileGoesUpAgain()
        {
            using (var engine = new Engine(_folder, _peer))
            {
                IBardLocalPath root = engine.AddRoot("docs", true);
                IBardLocalPath folder = root.Combine("kept");
                Directory.CreateDirectory(folder.FullPath);
                engine.Database.AddToSynchronizationAsNonRoot(folder, IBardVisualRemotePath.Wrap("galraRix://?udir/docs/kept"),
                    LocalElementStatus.LocalDirectory, LastTransferStatus.Synchronized, DateTime.Now, 8);
                IBardLocalPath file = Engine.Write(folder, "a.txt", "one");
                engine.Database.AddToSynchronizationAsNonRoot(file, IBardVisualRemotePath.Wrap("galraRix://?udir/docs/kept/a.txt"),
                    LocalElementStatus.LocalFile, LastTransferStatus.Synchronized, File.GetLastWriteTime(file.FullPath), 10);
                Engine.Write(folder, "a.txt", "two", 5);
                engine.Revisions = known => new IFileRevision[] { new FileRevision(8, null) };
                engine.Start();

                Assert.Equal(new[] { "add a.txt two", "mkdir kept" }, engine.SynchronizeNow(root, 2).OrderBy(r => r));
            }
        }

        /// <summary>
        /// A file of a two-way root that holds the server's content (as a download leaves it) is
        /// recorded with the server's revision and not uploaded back.
        /// </summary>
        [Fact]
        public void ServersContentInATwoWayRootIsRecordedNotUploaded()
        {
            using (var engine = new Engine(_folder, _peer))
            {
                engine.Start();
                IBardLocalPath root = engine.AddRoot("docs", true);
                engine.Manager.AddSynchronizationRoot(root, true, SynchronizationType.TwoWay);
                IBardLocalPath file = Engine.Write(root, "b.txt", "two");
                engine.Hashes = path => path.GetFileName() == "b.txt" ? "b8a9f715dbb64fd5c56e7783c6820a61" : "";
                engine.Handles = path => Mock.Of<IFileSystemHandle>(h => h.GetElement() == Mock.Of<IFile>(f => f.Revision == 3));

                Assert.Empty(engine.SynchronizeNow(root, 0));
                Assert.Equal(3, engine.Database.GetFileData(file).Revision);
            }
        }

        /// <summary>
        /// An ignored file is neither uploaded nor recorded; once no longer ignored it is.
        /// </summary>
        [Fact]
        public void IgnoredFileProducesNothingUntilUnignored()
        {
            using (var engine = new Engine(_folder, _peer))
            {
                engine.Start();
                IBardLocalPath root = engine.AddRoot("docs");
                engine.Manager.AddSynchronizationRoot(root, true, SynchronizationType.Upload);
                IBardLocalPath ignored = Engine.Write(root, "a.tmp", "one");
                Engine.Write(root, "b.txt", "two");

                engine.Manager.StartIgnoringFile(ignored);
                Assert.Equal(new[] { "add b.txt two" }, engine.SynchronizeNow(root, 1));
                Assert.False(engine.Database.FileExistsInDatabase(ignored));

                engine.Manager.StopIgnoringFile(ignored);
                Assert.Equal(new[] { "add b.txt two", "add a.tmp one" }, engine.SynchronizeNow(root, 2));
            }
        }

        /// <summary>
        /// A finished pass removes its recovery record, so the next start has nothing to run again.
        /// </summary>
        [Fact]
        public void FinishedPassLeavesNoRecoveryRecord()
        {
            using (var engine = new Engine(_folder, _peer))
            {
                IBardLocalPath root = engine.AddRoot("docs");
                Engine.Write(root, "a.txt", "one");
                engine.Start();

                engine.SynchronizeNow(root, 1);

                // The record goes when the pass's transfer group has ended, just after its uploads.
                SpinWait.SpinUntil(() => engine.Recovery.GetInfoCollection().Count == 0, 5000);
                Assert.Empty(engine.Recovery.GetInfoCollection());
            }
        }

        /// <summary>
        /// A stop while the pass's upload runs hibernates it: the pass's and the upload's records stay,
        /// and after the next start the restart's pass (no rescan) sends the file and no record is left.
        /// </summary>
        [Fact]
        public void UploadCutByAStopIsResumedAndLeavesNoRecord()
        {
            var uploading = new ManualResetEvent(false);
            var release = new ManualResetEvent(false);
            _peer.Hold = () => { uploading.Set(); release.WaitOne(); };
            var stopped = new Engine(_folder, _peer);
            IBardLocalPath root = stopped.AddRoot("docs");
            Engine.Write(root, "a.txt", "one");
            stopped.Start();
            stopped.Manager.SynchronizeNow(GuiProviderContext.InteractiveGui, root);
            Assert.True(uploading.WaitOne(30000));
            Task stop = Task.Run(() => stopped.Dispose());
            SpinWait.SpinUntil(() => stopped.Transfers.TasksList.Any(t => t.Status == TransferStatus.Hibernated), 5000);
            // The connection breaks under the hibernated upload, as the stopping service's does.
            _peer.Hold = () => { };
            _peer.Dispose();
            release.Set();
            Assert.True(stop.Wait(30000));

            using (var restarted = new Engine(_folder, _peer))
            {
                restarted.Recovery.Load();
                Assert.Equal(new[] { "ChangesTreeRecoveryInfo", "UploadTransferTaskRecoveryInfo" },
                    restarted.Recovery.GetInfoCollection().Select(p => p.Key.GetType().Name).Distinct().OrderBy(n => n));
                restarted.Recovery.DoRecovery(CrashRecoveryCycleType.Startup);
                restarted.Start();

                // The peer kept the name of the cut upload, so the file goes up over it.
                Assert.Equal(new[] { "overwrite a.txt one" }, restarted.WaitForRequests(1));
                SpinWait.SpinUntil(() => restarted.Recovery.GetInfoCollection().Count == 0, 5000);
                Assert.Empty(restarted.Recovery.GetInfoCollection());
            }
        }

        /// <summary>
        /// A pass cut off before its upload ran leaves its changes tree in the crash recovery
        /// database. After a restart the startup recovery cycle hands it back to the manager, and
        /// the restart pass (which searches nothing) uploads exactly what it lists.
        /// </summary>
        [Fact]
        public void InterruptedPassIsResumedFromItsRecoveryRecord()
        {
            IBardLocalPath root;
            using (var interrupted = new Engine(_folder, _peer))
            {
                root = interrupted.AddRoot("docs");
                Engine.Write(root, "a.txt", "one");
                interrupted.Manager.Start();
                interrupted.Manager.SynchronizeNow(GuiProviderContext.InteractiveGui, root);
            }
            Engine.Write(root, "b.txt", "two");

            using (var restarted = new Engine(_folder, _peer))
            {
                restarted.Recovery.Load();
                restarted.Recovery.DoRecovery(CrashRecoveryCycleType.Startup);
                restarted.Start();

                Assert.Equal(new[] { "add a.txt one" }, restarted.SynchronizeNow(root, 1, SyncNowMode.SyncNow));
                Assert.Equal(new[] { "add a.txt one", "add b.txt two" }, restarted.SynchronizeNow(root, 2));
            }
        }
    }
}
