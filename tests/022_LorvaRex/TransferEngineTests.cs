using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using CrashRecovery;
using CymeVel.DatabaseCommon;
using IBardHighLevel.AgentFacadeHelpers;
using JalraNia.Configuration;
using JalraNia.CrashRecovery;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.Crypt.Exceptions;
using JalraNia.FunctionalSubsystems.Crypt.MiddleLayerSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Exceptions;
using JalraNia.RemoteCommunication.Exceptions.CriticalExceptions;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex;
using LorvaRex.RSync.TransferRates;
using LorvaRex.ServerActions;
using LorvaRex.SourceAccess.CredentialsStoring;
using LorvaRex.SourceAccess.WindowsNetworkConnections;
using LorvaRex.TransferTasks;
using LorvaRex.TransferTasksResore;
using Moq;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using RSyncLib;
using RSyncLib.Actions;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using Utils;
using Xunit;

namespace Tests.TransferEngine
{
    /// <summary>
    /// Two package streams joined over a loopback TCP connection: the client side is what the
    /// transfer engine writes to, the server side plays the RSync server.
    /// </summary>
    internal sealed class Loopback : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly TcpClient _client;
        private readonly TcpClient _server;

        public Loopback()
        {
            _listener = new TcpListener(IPAddress.Loopback, 0);
            _listener.Start();
            Task<TcpClient> accept = _listener.AcceptTcpClientAsync();
            _client = new TcpClient();
            _client.Connect(IPAddress.Loopback, ((IPEndPoint)_listener.LocalEndpoint).Port);
            _server = accept.Result;
            Client = new PackageOrientedStream(_client.GetStream());
            Server = new PackageOrientedStream(_server.GetStream());
        }

        public PackageOrientedStream Client { get; private set; }
        public PackageOrientedStream Server { get; private set; }

        public void CloseServer()
        {
            _server.Close();
        }

        public void Dispose()
        {
            _client.Close();
            _server.Close();
            _listener.Stop();
        }
    }

    /// <summary>
    /// A session over the loopback's client stream, with the error handling of every RSync session.
    /// </summary>
    internal sealed class LoopbackSession : RSyncConnectionBase, IRemoteActionSession
    {
        public LoopbackSession(PackageOrientedStream stream, IUserSessionMaintainer sessions = null)
            : base(new Mock<ILoggedUserContext>().Object, sessions, null, null, () => 0, () => 0)
        {
            SetBaseStream(stream);
        }

        public void Authenticate()
        {
            AuthenticateSession();
        }

        public void PerformAction(IRemoteAction remoteAction)
        {
            RunWithErrorHandling(() =>
            {
                remoteAction.ExecuteAction(this);
                return true;
            });
        }

        public RemoteActionSessionState ActionState { get { return RemoteActionSessionState.Performing; } }
        public event EventHandler<EventArgs> ActionStateChanged { add { } remove { } }
        public ConnectionState ConnectionState { get { return ConnectionState.Connected; } }
    }

    /// <summary>
    /// A transfer task whose attempts are counted and may fail.
    /// </summary>
    internal sealed class ProbeTask : RsyncTransferTask
    {
        private readonly Func<int, Exception> _failure;

        public ProbeTask(IUploadTasksStatistics statistics, Func<int, Exception> failure)
            : base(MountedLocalPath.Wrap(Path.Combine(Path.GetTempPath(), "probe.bin")), new IBardVisualRemotePath("galraRix://probe.bin"),
                TransferAction.Download, null, null, statistics, new Mock<ILoggedUserContext>().Object, 0, GuiProviderContext.Empty, GlobalTransferRates.Download)
        {
            _failure = failure;
        }

        public int Attempts;
        public readonly ManualResetEvent Ran = new ManualResetEvent(false);

        public override long Size { get { return 0; } }
        public override long SizeOnCreation { get { return 0; } }
        public override ITransferToken Token { get { return null; } }
        public override bool NeedsNewSession { get { return false; } }
        public override ICrashRecoveryInfo CreateNewRecoveryInfo() { return null; }
        protected override bool UserCancelled { get { return false; } }
        protected override IDisposable AcquireVirtualFilesystemLock() { return new MemoryStream(); }

        protected override void TrySingleTransfer()
        {
            Exception failure = _failure(++Attempts);
            Ran.Set();
            if (failure != null)
                throw failure;
            OnCompletedSuccessfully();
        }
    }

    public class TransferEngineTests
    {
        private static Mock<IUploadTasksStatistics> Statistics()
        {
            var statistics = new Mock<IUploadTasksStatistics>();
            statistics.Setup(s => s.GenerateNewTaskGuid()).Returns(Guid.NewGuid);
            return statistics;
        }

        /// <summary>
        /// The upload task of a local file into the remote folder with the given id, as 022's
        /// transfer task factory builds it; the group's source connection reads the file.
        /// </summary>
        internal static IUploadTransferTask NewUploadTask(string file, long folderId, string remoteFolder, RemoteActionsFactory actions, Mock<ITransferGroup> group,
            TransferAction action = TransferAction.Upload, ISynchronizationDatabase database = null)
        {
            IBardLocalPath localPath = MountedLocalPath.Wrap(file);
            var localElement = new Mock<IFSInfo>();
            localElement.Setup(e => e.LocalPath).Returns(localPath);
            localElement.Setup(e => e.Status).Returns(LocalElementStatus.File);
            localElement.Setup(e => e.Length).Returns(new FileInfo(file).Length);
            localElement.Setup(e => e.Attributes).Returns(FileAttributes.Normal);
            var folder = new Mock<IDirectory>();
            folder.Setup(f => f.DatabaseId).Returns((long?)folderId);
            folder.Setup(f => f.HasWritePrivilege).Returns(true);
            var parentHandle = new Mock<IFileSystemHandle>();
            parentHandle.Setup(h => h.GetElement(It.IsAny<RefreshPriority>())).Returns(folder.Object);
            var queries = new Mock<IUserQueriesFacade>();
            // The upload task asks through the simplified facade, which IUserQueriesFacade restates.
            var simplifiedQueries = queries.As<ISimplifiedUserQueriesFacade>();
            simplifiedQueries.Setup(q => q.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Returns(parentHandle.Object);
            simplifiedQueries.Setup(q => q.GetTwoWayStatus(It.IsAny<IBardVisualRemotePath>())).Returns(TwoWayStatus.Off);
            var handles = new Mock<ISynchronizationDatabaseHandlesManager>();
            handles.Setup(h => h.AcquireUploadTransferLock(It.IsAny<IBardVisualRemotePath>())).Returns(new MemoryStream());
            var source = new Mock<ISourceConnection>();
            source.Setup(s => s.GetMimeType(It.IsAny<IBardLocalPath>())).Returns("application/octet-stream");
            source.Setup(s => s.GetFileStream(It.IsAny<IBardLocalPath>(), It.IsAny<VssUsageMode>(), It.IsAny<Guid>(), It.IsAny<ITransferGroup>(), It.IsAny<ITransferToken>()))
                .Returns(() => new WorkingCopyHandle(File.OpenRead(file), File.GetLastWriteTime(file)));
            group.Setup(g => g.SourceConnection).Returns(source.Object);
            group.Setup(g => g.Log).Returns(new Mock<ITransferGroupLog>().Object);
            var factory = new TransferTasksFactory(queries.Object, null, database ?? new Mock<ISynchronizationDatabase>().Object, new Mock<IGuiDispatcher>().Object,
                handles.Object, actions, Statistics().Object, new Mock<ILoggedUserContext>().Object);
            return factory.CreateUploadTask(localPath, localElement.Object, new IBardVisualRemotePath(remoteFolder), Path.GetFileName(file),
                action, AddItemEffect.None, new ConstOverwriteDecisionProvider(false, true),
                new RemoteFileDescription(EncryptionType.NoEncryption, false, false), false, new Mock<ITransferToken>().Object, 0, group.Object, DateTime.Now);
        }

        private static RemoteActionsFactory ActionsFactory()
        {
            var providers = new Mock<IStreamDecoratorProviderFactory>();
            providers.Setup(p => p.GetProvider(It.IsAny<EncryptionType>())).Returns(new IdentityStreamDecoratorProvider());
            var compression = new Mock<AbstractPackageCompressionFeature>();
            compression.Setup(c => c.IsEnabled).Returns(false);
            return new RemoteActionsFactory(new Mock<ILoggedUserContext>().Object, providers.Object, compression.Object);
        }

        /// <summary>
        /// The upload task that the factory builds asks the server to add the file under the remote
        /// folder, sends the content as a delta transfer, and completes on the server's OK.
        /// </summary>
        [Fact]
        public void UploadTaskSendsRequestAndContentAndCompletesOnServersOk()
        {
            string file = Path.Combine(Path.GetTempPath(), "lorvarex-upload-" + Guid.NewGuid() + ".bin");
            var content = new byte[300 * 1024];
            new Random(7).NextBytes(content);
            File.WriteAllBytes(file, content);
            try
            {
                using (var loopback = new Loopback())
                {
                    var group = new Mock<ITransferGroup>();
                    IUploadTransferTask task = NewUploadTask(file, 7, "galraRix://backup", ActionsFactory(), group);

                    var received = new MemoryStream();
                    Task server = Task.Run(() =>
                    {
                        var request = new AddFilePackageV6(loopback.Server.ReadPackage());
                        Assert.Equal(Path.GetFileName(file), request.FileName);
                        loopback.Server.SendPackage(new NumberValuePackage(42));
                        var receiver = new RSyncReceiver();
                        receiver.EndReceive(WaitFor(receiver.BeginReceive(received, new MemoryStream(), loopback.Server, null, null)));
                        loopback.Server.SendOk();
                    });

                    task.Start(new LoopbackSession(loopback.Client));

                    Assert.True(server.Wait(TimeSpan.FromSeconds(30)));
                    Assert.Equal(TransferStatus.Completed, task.Status);
                    Assert.Equal(content, received.ToArray());
                    group.Verify(g => g.AddTransferTask(task));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A resynchronizing upload that the server refuses marks the file's database entry Failed,
        /// so that it is sent again.
        /// </summary>
        [Fact]
        public void FailedResynchronizeUploadIsMarkedFailedInDatabase()
        {
            string file = Path.Combine(Path.GetTempPath(), "lorvarex-resync-" + Guid.NewGuid() + ".bin");
            File.WriteAllBytes(file, new byte[16]);
            try
            {
                using (var loopback = new Loopback())
                {
                    var database = new Mock<ISynchronizationDatabase>();
                    ISynchronizedElement stored = Mock.Of<ISynchronizedElement>(e => e.LastTransferStatus == LastTransferStatus.Synchronized);
                    database.Setup(d => d.TryGetElementData(It.IsAny<IBardLocalPath>(), out stored)).Returns(true);
                    IUploadTransferTask task = NewUploadTask(file, 7, "galraRix://backup", ActionsFactory(), new Mock<ITransferGroup>(), TransferAction.Resynchronize, database.Object);
                    task.SuggestCreatingRecoveryInfo(new Mock<ICrashRecoveryManager> { DefaultValue = DefaultValue.Mock }.Object);
                    Task server = Task.Run(() =>
                    {
                        new AddFilePackageV6(loopback.Server.ReadPackage());
                        loopback.Server.SendPackage(new ErrorInfoPackage(ErrorCodes.ClientNotAuthorizedToOperateWithFile, Guid.NewGuid()));
                    });

                    Record.Exception(() => task.Start(new LoopbackSession(loopback.Client)));

                    Assert.True(server.Wait(TimeSpan.FromSeconds(10)));
                    database.Verify(d => d.UpdateTransferStatus(It.IsAny<IBardVisualRemotePath>(), LastTransferStatus.Failed, It.IsAny<IDatabaseLock>()));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static IAsyncResult WaitFor(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return result;
        }

        /// <summary>
        /// The session turns the server's error packages into the mapped exceptions, an unknown code
        /// into UnknownServerErrorCodeException, and a connection cut by the server into
        /// ConnectionLostException.
        /// </summary>
        [Theory]
        [InlineData(ErrorCodes.QuotaExceeded, typeof(QuotaExceededException))]
        [InlineData(ErrorCodes.AccountSubscriptionExpired, typeof(AccountExpiredException))]
        [InlineData(ErrorCodes.FileLocked, typeof(FileLockedException))]
        [InlineData((ErrorCodes)999, typeof(UnknownServerErrorCodeException))]
        [InlineData(null, typeof(ConnectionLostException))]
        public void ServerErrorPackageBecomesMappedException(ErrorCodes? code, Type expected)
        {
            using (var loopback = new Loopback())
            {
                Task server = Task.Run(() =>
                {
                    new ChangeFileNamePackage(loopback.Server.ReadPackage());
                    if (code.HasValue)
                        loopback.Server.SendPackage(new ErrorInfoPackage(code.Value, Guid.NewGuid()));
                    else
                        loopback.CloseServer();
                });
                var session = new LoopbackSession(loopback.Client);
                RemoteActionEndedEventArgs ended = null;
                session.RemoteActionEnded += (s, e) => ended = ended ?? e;

                Exception thrown = Record.Exception(() => session.PerformAction(ActionsFactory().CreateChangeFileNameAction(5, "renamed")));

                Assert.IsType(expected, thrown);
                Assert.True(server.Wait(TimeSpan.FromSeconds(10)));
                // An error answer leaves the host alive; a cut connection does not.
                Assert.Equal(code.HasValue, ended.IsRemoteHostAlive);
            }
        }

        /// <summary>
        /// A session authentication that the server refuses with another error than
        /// AuthenticationNeeded fails, instead of leaving the session to go on as authenticated.
        /// </summary>
        [Fact]
        public void RefusedSessionAuthenticationThrows()
        {
            using (var loopback = new Loopback())
            {
                Task server = Task.Run(() =>
                {
                    new NumberValuePackage(loopback.Server.ReadPackage());
                    new SessionAuthenticationDataPackage(loopback.Server.ReadPackage());
                    loopback.Server.SendPackage(new ErrorInfoPackage(ErrorCodes.UserSessionError, Guid.NewGuid()));
                });
                var sessions = new Mock<IUserSessionMaintainer>();
                sessions.Setup(s => s.LocalSessionId).Returns("session");

                Exception thrown = Record.Exception(() => new LoopbackSession(loopback.Client, sessions.Object).Authenticate());

                Assert.True(server.Wait(TimeSpan.FromSeconds(10)));
                Assert.IsType<RSyncServerInternalException>(thrown);
            }
        }

        private static DownloadTransferSession StartSession(Mock<IGuiProvider> gui, Mock<ITransferSessionController> controller)
        {
            var dispatcher = new Mock<IGuiDispatcher>();
            dispatcher.Setup(d => d.GetGui(It.IsAny<GuiProviderContext>())).Returns(gui.Object);
            controller.Setup(c => c.GetTransferSession()).Returns(new Mock<IRemoteActionSession>().Object);
            var session = new DownloadTransferSession(new Mock<ILoggedUserContext>().Object, controller.Object, false, dispatcher.Object);
            session.Start();
            return session;
        }

        /// <summary>
        /// A task that fails on encryption is tried once more; when it fails again the queue reports
        /// the failure to the user and goes on.
        /// </summary>
        [Fact]
        public void FailedTaskIsRetriedOnceThenReported()
        {
            var reported = new ManualResetEvent(false);
            Exception message = null;
            var gui = new Mock<IGuiProvider>();
            gui.Setup(g => g.PostBackgroundMessage(It.IsAny<Exception>(), It.IsAny<CollectedError.Subsystem>()))
                .Callback<Exception, CollectedError.Subsystem>((e, s) => { message = e; reported.Set(); });
            DownloadTransferSession session = StartSession(gui, new Mock<ITransferSessionController>());
            var task = new ProbeTask(Statistics().Object, attempt => new EncryptionFailedException("attempt " + attempt, null));

            session.AddTask(task);

            Assert.True(reported.WaitOne(TimeSpan.FromSeconds(10)));
            Assert.Equal(2, task.Attempts);
            Assert.Equal("attempt 2", message.Message);
            session.ResumeWithReason(SessionResult.Normal);
            session.WaitForExit();
        }

        /// <summary>
        /// A task that fails before the session has got any connection is still reported to the user.
        /// </summary>
        [Fact]
        public void TaskFailingBeforeAnySessionIsReported()
        {
            var reported = new ManualResetEvent(false);
            var gui = new Mock<IGuiProvider>();
            gui.Setup(g => g.PostBackgroundMessage(It.IsAny<Exception>(), It.IsAny<CollectedError.Subsystem>())).Callback(() => reported.Set());
            var controller = new Mock<ITransferSessionController>();
            DownloadTransferSession session = StartSession(gui, controller);
            controller.Setup(c => c.GetTransferSession()).Throws(new InvalidOperationException("no connection"));

            session.AddTask(new ProbeTask(Statistics().Object, attempt => null));

            Assert.True(reported.WaitOne(TimeSpan.FromSeconds(10)));
            session.ResumeWithReason(SessionResult.Normal);
            session.WaitForExit();
        }

        /// <summary>
        /// Refreshing the info of a share file that has been deleted reports the missing file.
        /// </summary>
        [Fact]
        public void RefreshOfADeletedShareFileThrowsFileMissing()
        {
            string dir = Path.Combine(Path.GetTempPath(), "smb_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "gone.txt");
            File.WriteAllText(file, "x");
            var path = SmbLocalPath.Wrap("/" + file);
            var queue = new WindowsNetworkQueue(new Mock<ILoggedUserContext>().Object, new Mock<ICredentialsStore>().Object, new ProfileConfiguration { SmbCredentialsIdx = -1 });
            ISourceConnection connection = queue.CreateConnection(path, null);
            try
            {
                IFSInfo info = connection.GetInfo(path);
                File.Delete(file);

                Assert.Throws<FileMissingException>(() => info.Refresh());
            }
            finally
            {
                queue.DisposeConnection(connection);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// An upload over the quota is sent again when the user answers Retry in the quota dialog.
        /// </summary>
        [Fact]
        public void QuotaDialogsRetryUploadsTheFileAgain()
        {
            string file = Path.Combine(Path.GetTempPath(), "lorvarex-quota-" + Guid.NewGuid() + ".bin");
            File.WriteAllBytes(file, new byte[16]);
            try
            {
                using (var loopback = new Loopback())
                {
                    var gui = new Mock<IGuiProvider>();
                    gui.Setup(g => g.ShowFileExceedsQuotaDialog(It.IsAny<string>())).Returns(IgnoreRetryCancelResult.Retry);
                    var controller = new Mock<ITransferSessionController>();
                    DownloadTransferSession session = StartSession(gui, controller);
                    controller.Setup(c => c.GetTransferSession()).Returns(new LoopbackSession(loopback.Client));
                    IUploadTransferTask task = NewUploadTask(file, 7, "galraRix://backup", ActionsFactory(), new Mock<ITransferGroup>());
                    Task server = Task.Run(() =>
                    {
                        new AddFilePackageV6(loopback.Server.ReadPackage());
                        loopback.Server.SendPackage(new ErrorInfoPackage(ErrorCodes.QuotaExceeded, Guid.NewGuid()));
                        new AddFilePackageV6(loopback.Server.ReadPackage());
                        loopback.Server.SendPackage(new NumberValuePackage(42));
                        var receiver = new RSyncReceiver();
                        receiver.EndReceive(WaitFor(receiver.BeginReceive(new MemoryStream(), new MemoryStream(), loopback.Server, null, null)));
                        loopback.Server.SendOk();
                    });

                    session.AddTask(task);

                    Assert.True(server.Wait(TimeSpan.FromSeconds(10)));
                    Assert.True(SpinWait.SpinUntil(() => task.Status == TransferStatus.Completed, TimeSpan.FromSeconds(10)));
                    session.ResumeWithReason(SessionResult.Normal);
                    session.WaitForExit();
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A paused session runs no queued task and tells its controller; after Resume the task runs.
        /// </summary>
        [Fact]
        public void SessionPausesAndResumes()
        {
            var controller = new Mock<ITransferSessionController>();
            DownloadTransferSession session = StartSession(new Mock<IGuiProvider>(), controller);
            var task = new ProbeTask(Statistics().Object, attempt => null);

            session.Pause();
            session.AddTask(task);

            Assert.False(task.Ran.WaitOne(TimeSpan.FromMilliseconds(500)));
            Assert.True(session.IsPaused);
            controller.VerifySet(c => c.IsPaused = true);
            session.Resume();
            Assert.True(task.Ran.WaitOne(TimeSpan.FromSeconds(10)));
            Assert.False(session.IsPaused);
            controller.VerifySet(c => c.IsPaused = false);
            session.ResumeWithReason(SessionResult.Normal);
            session.WaitForExit();
        }

        /// <summary>
        /// The recovery record of an interrupted download survives serialization and, once the
        /// recovery factory has initialized it, recreates the download task and queues it to register a
        /// record of its own.
        /// </summary>
        [Fact]
        public void InterruptedDownloadRecordIsRestoredIntoTask()
        {
            var interrupted = new Mock<IDownloadTransferTask>();
            interrupted.Setup(t => t.LocalPath).Returns(MountedLocalPath.Wrap(Path.Combine(Path.GetTempPath(), "restored.txt")));
            interrupted.Setup(t => t.RemotePath).Returns(new IBardVisualRemotePath("galraRix://docs/restored.txt"));
            interrupted.Setup(t => t.Action).Returns(TransferAction.Download);
            interrupted.Setup(t => t.TrialNumber).Returns(3);
            var stored = new MemoryStream();
            new BinaryFormatter().Serialize(stored, new DownloadTransferTaskRecoveryInfo(interrupted.Object));
            stored.Position = 0;
            var record = (DownloadTransferTaskRecoveryInfo)new BinaryFormatter().Deserialize(stored);

            var recreated = new Mock<IDownloadTransferTask>().Object;
            var tasksFactory = new Mock<ITransferTasksFactory>();
            tasksFactory.Setup(f => f.CreateDownloadTask(It.IsAny<IBardVisualRemotePath>(), It.IsAny<IBardLocalPath>(), It.IsAny<IDownloadOverwriteDecisionProvider>(),
                It.IsAny<TransferAction>(), It.IsAny<int>(), It.IsAny<GuiProviderContext>())).Returns(recreated);
            var tasksManager = new Mock<ITransferTasksManager>();
            var recoveryFactory = new TransferTasksRecoveryFactory(null, tasksFactory.Object, tasksManager.Object, Statistics().Object, new Mock<IGuiDispatcher>().Object);
            var handle = new Mock<ICrashRecoveryInfoHandle>().Object;

            Assert.True(recoveryFactory.CanHandleType(record.GetType()));
            recoveryFactory.Initialize(record);
            BehaviourAfterRecovery behaviour = record.Recover(handle);

            Assert.Equal(BehaviourAfterRecovery.RemoveContext, behaviour);
            tasksFactory.Verify(f => f.CreateDownloadTask(It.Is<IBardVisualRemotePath>(p => p.Equals(new IBardVisualRemotePath("galraRix://docs/restored.txt"))),
                It.Is<IBardLocalPath>(p => p.FullPath.EndsWith("restored.txt")), It.IsAny<IDownloadOverwriteDecisionProvider>(), TransferAction.Download, 3, It.IsAny<GuiProviderContext>()));
            tasksManager.Verify(m => m.AddToQueue(recreated));
        }

        /// <summary>
        /// An update stopped midway leaves its temporary file and the download's partial file beside
        /// it; the update's recovery record removes both.
        /// </summary>
        [Fact]
        public void UpdateRecoveryRemovesTheDownloadsPartialFile()
        {
            string target = Path.Combine(Path.GetTempPath(), "lorvarex-update-" + Guid.NewGuid().ToString("N"));
            File.WriteAllText(target, "old");
            var factory = new TransferTasksFactory(new Mock<IUserQueriesFacade> { DefaultValue = DefaultValue.Mock }.Object, null, new Mock<ISynchronizationDatabase>().Object,
                new Mock<IGuiDispatcher>().Object, new Mock<ISynchronizationDatabaseHandlesManager>().Object, ActionsFactory(), Statistics().Object, new Mock<ILoggedUserContext>().Object);
            factory.Initialize(new Mock<JalraNia.HighLevelLogic.BGSynchronizationManagement.ISynchronizationManager>().Object);
            var task = (AbstractTransferTask)factory.CreateUpdateTask(new IBardVisualRemotePath("galraRix://docs/a.txt"), MountedLocalPath.Wrap(target),
                new Mock<ISynchronizationRoot>().Object, new Mock<ITransferGroup>().Object, null, TransferAction.Download, 0, GuiProviderContext.Empty);
            File.WriteAllText(target + ".update.tmp", "new");
            File.WriteAllText(target + ".update.tmp.part", "ne");

            task.CreateNewRecoveryInfo().Recover(new Mock<ICrashRecoveryInfoHandle>().Object);

            Assert.False(File.Exists(target + ".update.tmp.part"));
            File.Delete(target);
        }

        /// <summary>
        /// The background recovery cycle leaves the record of a running update alone (it removed the
        /// update's files under it); the next start's cycle recovers it.
        /// </summary>
        [Fact]
        public void BackgroundRecoveryLeavesARunningUpdateAlone()
        {
            string target = Path.Combine(Path.GetTempPath(), "lorvarex-update-" + Guid.NewGuid().ToString("N"));
            var factory = new TransferTasksFactory(new Mock<IUserQueriesFacade> { DefaultValue = DefaultValue.Mock }.Object, null, new Mock<ISynchronizationDatabase>().Object,
                new Mock<IGuiDispatcher>().Object, new Mock<ISynchronizationDatabaseHandlesManager>().Object, ActionsFactory(), Statistics().Object, new Mock<ILoggedUserContext>().Object);
            var task = (AbstractTransferTask)factory.CreateUpdateTask(new IBardVisualRemotePath("galraRix://docs/a.txt"), MountedLocalPath.Wrap(target),
                new Mock<ISynchronizationRoot>().Object, new Mock<ITransferGroup>().Object, null, TransferAction.Download, 0, GuiProviderContext.Empty);
            File.WriteAllText(target + ".update.tmp.part", "ne");
            Func<CrashRecoveryManager> start = () =>
            {
                var manager = new CrashRecoveryManager(new LocalDatabaseCreationHandle(new LockableDatabase(), target + ".db", 0), null);
                manager.RegisterFactory(new TransferTasksRecoveryFactory(null, factory, new Mock<ITransferTasksManager>().Object, Statistics().Object, new Mock<IGuiDispatcher>().Object));
                return manager;
            };

            using (var manager = start())
            {
                // As the queue takes the task, then the 5-minute cycle while it runs.
                task.SuggestCreatingRecoveryInfo(manager);
                new CrashRecoveryChronServant(manager).Serve();
                Assert.True(File.Exists(target + ".update.tmp.part"));
            }
            using (var manager = start())
            {
                manager.Load();
                new CrashRecoveryChronServant(manager).DoImmediateWork(CrashRecoveryCycleType.Startup);
                Assert.False(File.Exists(target + ".update.tmp.part"));
            }
            File.Delete(target + ".db");
        }

        /// <summary>
        /// A remote folder that a two-way root downloads (016 overwrites without asking) is created
        /// when it is missing here.
        /// </summary>
        [Fact]
        public void OverwritingFolderDownloadCreatesTheMissingFolder()
        {
            string target = Path.Combine(Path.GetTempPath(), "lorvarex-folder-" + Guid.NewGuid().ToString("N"));
            var folder = new Mock<IDirectory>();
            folder.Setup(f => f.Attributes).Returns(FileAttributes.Directory);
            folder.Setup(f => f.Accept(It.IsAny<IFileSystemElementVisitor>())).Callback<IFileSystemElementVisitor>(v => v.Visit(folder.Object));
            var handle = new Mock<IFileSystemHandle>();
            handle.Setup(h => h.GetElement()).Returns(folder.Object);
            var queries = new Mock<IUserQueriesFacade>();
            queries.Setup(q => q.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Returns(handle.Object);
            var handles = new Mock<ISynchronizationDatabaseHandlesManager>();
            handles.Setup(h => h.AcquireDownloadTransferLock(It.IsAny<IBardVisualRemotePath>())).Returns(new MemoryStream());
            var factory = new TransferTasksFactory(queries.Object, null, new Mock<ISynchronizationDatabase>().Object, new Mock<IGuiDispatcher>().Object,
                handles.Object, ActionsFactory(), Statistics().Object, new Mock<ILoggedUserContext>().Object);
            ITransferTask task = factory.CreateDownloadTask(new IBardVisualRemotePath("galraRix://docs/sub"), MountedLocalPath.Wrap(target),
                new ConstDownloadOverwriteDecisionProvider(ApproachToLocalFileOnDownload.Overwrite, ApproachToLocalFileOnDownload.Overwrite),
                TransferAction.Download, 0, GuiProviderContext.Empty);

            task.Start(new Mock<IRemoteActionSession>().Object);

            Assert.True(Directory.Exists(target));
            Directory.Delete(target);
        }

        /// <summary>
        /// A download whose connection is lost (the write on the session's old socket fails) is tried
        /// again once the connection is alive, and completes.
        /// </summary>
        [Fact]
        public void DownloadCutByALostConnectionIsRetried()
        {
            string target = Path.Combine(Path.GetTempPath(), "lorvarex-lost-" + Guid.NewGuid().ToString("N"));
            var file = new Mock<IFile>();
            file.Setup(f => f.DatabaseId).Returns(5);
            file.Setup(f => f.Attributes).Returns(FileAttributes.Normal);
            file.Setup(f => f.Accept(It.IsAny<IFileSystemElementVisitor>())).Callback<IFileSystemElementVisitor>(v => v.Visit(file.Object));
            var queries = new Mock<IUserQueriesFacade>();
            queries.Setup(q => q.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Returns(Mock.Of<IFileSystemHandle>(h => h.GetElement() == file.Object));
            var handles = new Mock<ISynchronizationDatabaseHandlesManager>();
            handles.Setup(h => h.AcquireDownloadTransferLock(It.IsAny<IBardVisualRemotePath>())).Returns(new MemoryStream());
            var factory = new TransferTasksFactory(queries.Object, new InternetConnectionChronServant(new Mock<IRSyncConnector>().Object, null), new Mock<ISynchronizationDatabase>().Object,
                new Mock<IGuiDispatcher>().Object, handles.Object, ActionsFactory(), Statistics().Object, new Mock<ILoggedUserContext>().Object);
            ITransferTask task = factory.CreateDownloadTask(new IBardVisualRemotePath("galraRix://docs/a.txt"), MountedLocalPath.Wrap(target),
                new ConstDownloadOverwriteDecisionProvider(ApproachToLocalFileOnDownload.Overwrite, ApproachToLocalFileOnDownload.Overwrite), TransferAction.Download, 0, GuiProviderContext.Empty);
            var session = new Mock<IRemoteActionSession>();
            int attempts = 0;
            session.Setup(s => s.PerformAction(It.IsAny<IRemoteAction>())).Callback(() =>
            {
                if (++attempts == 1)
                    throw new AggregateException(new IOException("Unable to write data to the transport connection", new SocketException(10058)));
                File.WriteAllText(target, "restored");
            });

            task.Start(session.Object);

            Assert.Equal(TransferStatus.Completed, task.Status);
            File.Delete(target);
        }

        /// <summary>
        /// Credentials are stored encrypted in the synchronization database: a new store over the
        /// same database file finds them by id, an update replaces them, a delete removes the row.
        /// </summary>
        [Fact]
        public void CredentialStoreRoundTripsThroughSynchronizationDatabase()
        {
            string path = Path.Combine(Path.GetTempPath(), "lorvarex-synch-" + Guid.NewGuid().ToString("N") + ".dat");
            Func<global::WelvoDor.SQLiteSynchronizationDatabase> open = () => new global::WelvoDor.SQLiteSynchronizationDatabase(
                new LocalDatabaseCreationHandle(new global::CymeVel.DatabaseCommon.LockableDatabase(), path, 0),
                new global::DatabaseCommonTools.SQLiteConnectionProvider(path), "S-1-5-21-1");
            byte[] iv = Enumerable.Range(1, 8).Select(i => (byte)i).ToArray();
            byte[] key = Enumerable.Range(1, 24).Select(i => (byte)(i * 3)).ToArray();
            try
            {
                int id;
                using (var database = open())
                {
                    id = new CredentialsStore(iv, key, database).SaveCredential(new OrdinaryCredentials("backup", "secret"));
                    // The row holds the serialized credentials encrypted: the password is not readable in it.
                    Assert.DoesNotContain("secret", System.Text.Encoding.UTF8.GetString(database.GetAllCredentials().Single().Credentials));
                }
                using (var database = open())
                {
                    var reopened = new CredentialsStore(iv, key, database);
                    var found = (OrdinaryCredentials)reopened.TryFindCredentials(id);
                    Assert.Equal("backup", found.User);
                    Assert.Equal("secret", found.Password);

                    reopened.SaveCredential(new OrdinaryCredentials("backup", "changed"), id);
                    Assert.Equal("changed", ((OrdinaryCredentials)new CredentialsStore(iv, key, database).TryFindCredentials(id)).Password);
                    reopened.DeleteCredentials(id);
                    Assert.Empty(database.GetAllCredentials());
                    Assert.Null(reopened.TryFindCredentials(id));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}

namespace Tests.TransferEngine
{
    public class WebApiClientTests
    {
        /// <summary>
        /// A sharing link is created through the web API with the user's session; an expired
        /// session (401) is renewed once and the request repeated.
        /// </summary>
        [Fact]
        public void SharingLinkIsCreatedRenewingAnExpiredSession()
        {
            int port;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            try
            {
                var requests = new List<string>();
                Task server = Task.Run(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        HttpListenerContext context = listener.GetContext();
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        requests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.Headers[global::LorvaRex.EventServer.HTTPConnector.SessionHeader] + " " + body);
                        byte[] answer = System.Text.Encoding.UTF8.GetBytes(i == 0 ? "" : "{\"responseCode\":0,\"message\":\"Created\",\"params\":{\"sharedId\":11,\"urlHash\":\"abc\"}}");
                        context.Response.StatusCode = i == 0 ? 401 : 200;
                        context.Response.OutputStream.Write(answer, 0, answer.Length);
                        context.Response.Close();
                    }
                });
                var addressing = new Mock<global::JalraNia.Configuration.IServersAddressing>();
                addressing.Setup(a => a.GetCurrentAddress(global::JalraNia.Configuration.AddressName.Spring)).Returns("http://127.0.0.1:" + port);
                string session = "expired";
                var sessions = new Mock<IUserSessionMaintainer>();
                sessions.Setup(s => s.LocalSessionId).Returns(() => session);
                sessions.Setup(s => s.RenewLocalSession()).Returns(() => session = "renewed");
                var urls = new Mock<IURLs>();
                urls.Setup(u => u.SharingLinkFormat).Returns("https://share.example/{0}");

                var client = new global::LorvaRex.EventServer.SpringApiClient(addressing.Object, sessions.Object, urls.Object);
                global::JalraNia.HighLevelLogic.ISharingOutside link = client.CreateSharingOutside(7, "a.txt");

                Assert.True(server.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(11, link.SharingId);
                Assert.Equal("https://share.example/abc", link.SharingLink);
                Assert.Equal("POST /sharing expired {\"fileId\":7,\"name\":\"a.txt\"}", requests[0]);
                Assert.StartsWith("POST /sharing renewed ", requests[1]);
            }
            finally
            {
                listener.Close();
            }
        }

        /// <summary>
        /// A logo asked of a web API that does not answer fails with the connection's own error.
        /// </summary>
        [Fact]
        public void LogoOfAnUnreachableWebApiFailsWithTheConnectionError()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var addressing = new Mock<global::JalraNia.Configuration.IServersAddressing>();
            addressing.Setup(a => a.GetCurrentAddress(global::JalraNia.Configuration.AddressName.Spring)).Returns("http://127.0.0.1:" + port);
            var client = new global::LorvaRex.EventServer.SpringApiClient(addressing.Object, new Mock<IUserSessionMaintainer>().Object, new Mock<IURLs>().Object);

            Assert.Throws<WebException>(() => client.GetLogo());
        }
    }
}
