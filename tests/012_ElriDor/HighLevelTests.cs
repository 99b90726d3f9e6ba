using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using CrashRecovery;
using CymeVel.DatabaseCommon;
using CymeVel.SQLServerDatabaseBackup;
using DatabaseCommonTools;
using ElriDor;
using ElriDor.GuiCommunication;
using IBardHighLevel;
using IBardHighLevel.Actions;
using IBardHighLevel.AgentFacadeHelpers;
using IBardHighLevel.CrashRecovery.Factories;
using IBardHighLevel.RecoveryInfo;
using IBardHighLevel.SynchronizationDatabaseWrapper;
using IBardHighLevel.TaskScheduler;
using IBardHighLevel.TaskScheduler.Migration;
using JalraNia.Configuration;
using JalraNia.CrashRecovery;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.Crypt.MiddleLayerSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Modify;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.RemoteCommunication.Exceptions;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using JalraNia.RemoteCommunication.RSync;
using JalraNia.TaskScheduler;
using LorvaRex;
using LorvaRex.ServerActions;
using LorvaRex.SourceAccess;
using LorvaRex.SourceAccess.VSS;
using LorvaRex.TransferTasksManagement.TransferGrouping;
using LorvaRex.TransferTasksResore;
using LorvaRex.UserActionsFactory;
using Moq;
using OnlineBackup;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using RSyncLib.DataPackages;
using RSyncLib.Exceptions;
using selriFen.MODEL.Visitors;
using ServiceClientCommon;
using Utils;
using Utils.Chronic;
using WelvoDor;
using Xunit;
using static Tests.WebServices.WebServiceTests;
using Host = WindowsTaskScheduler;

namespace Tests.HighLevel
{
    /// <summary>
    /// The per-user stack of a logged-on user as ServiceFacade.Start joins it, on a temporary
    /// profile: the real synchronization database, crash recovery, schedule stores (system tasks in
    /// the task scheduler stand-in's folder) and task facade. The server is a connector whose
    /// sessions record the actions (or fail them), and the synchronization engine a mock.
    /// </summary>
    internal sealed class UserStack : IDisposable
    {
        public const string Login = "anna@example.com";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "galraRix-user-" + Guid.NewGuid().ToString("N"));
        public readonly string Hash = Guid.NewGuid().ToString("N");
        public readonly LoggedUserContext Context;
        public readonly SQLiteSynchronizationDatabase Database;
        public readonly Host.TaskService TaskHost;
        public readonly List<IRemoteAction> Performed = new List<IRemoteAction>();
        public Func<IRemoteAction, Exception> Failure = a => null;
        private readonly Mock<IRSyncConnector> _connector = new Mock<IRSyncConnector>();
        private readonly RemoteActionsFactory _actions;

        public CrashRecoveryManager CrashRecovery;
        public ScheduleFacade Schedules;
        public TaskManagementFacade Tasks;
        public Mock<ISynchronizationManager> Synchronization;
        public ISQLServerBackupFeature Sql;

        public UserStack()
        {
            Context = new LoggedUserContext(Path.Combine(Folder, "profile"), Hash, null);
            var handle = new LocalDatabaseCreationHandle(new LockableDatabase(), Context.SynchronizationDatabaseFilename, 0);
            Database = new SQLiteSynchronizationDatabase(handle, new SQLiteConnectionProvider(handle.PathToDatabase), "S-1-5-21-1");
            TaskHost = new Host.TaskService(Path.Combine(Folder, "tasks"));
            var session = new Mock<IRemoteActionSession>();
            session.Setup(s => s.PerformAction(It.IsAny<IRemoteAction>())).Callback<IRemoteAction>(a =>
            {
                Exception failure = Failure(a);
                if (failure != null)
                    throw failure;
                Performed.Add(a);
            });
            _connector.Setup(c => c.Sid).Returns("S-1-5-21-1");
            _connector.Setup(c => c.CreateSingleActionSession()).Returns(session.Object);
            _connector.Setup(c => c.CreateIBardDownloadRSyncSession()).Returns(session.Object);
            var providers = new Mock<IStreamDecoratorProviderFactory>();
            providers.Setup(p => p.GetProvider(It.IsAny<EncryptionType>())).Returns(new IdentityStreamDecoratorProvider());
            _actions = new RemoteActionsFactory(Context, providers.Object, new Mock<AbstractPackageCompressionFeature>().Object);
            Start();
            Database.InitializeDefaultValues(Schedules);
        }

        /// <summary>
        /// What a log-on builds over the profile's files: crash recovery with the program's
        /// factories (ServiceFacade.PrepareSchedulesFacade and PrepareCrashRecoveryManager), the
        /// schedules and the task facade.
        /// </summary>
        public void Start()
        {
            if (CrashRecovery != null)
                CrashRecovery.Dispose();
            CrashRecovery = new CrashRecoveryManager(new LocalDatabaseCreationHandle(new LockableDatabase(), Context.CrashRecoveryFilePath, 0), Context);
            Synchronization = new Mock<ISynchronizationManager>();
            var naming = new TriggerNamingService(Hash);
            var localStore = new WindowsTasksPersistance(Database, Sql, new TriggersConverter(naming), naming, Login, Hash, TaskHost);
            var remoteStore = new RsyncSchedulesPersistance(_actions, _connector.Object);
            Schedules = new ScheduleFacade(Database, localStore, remoteStore, CrashRecovery, Sql);
            CrashRecovery.RegisterFactory(new ScheduleDeleteCrashRecoveryFactory(localStore, remoteStore, Schedules, Context));
            var handles = new SynchronizationDatabaseHandlesManager(Database);
            var access = new SourceAccessManager(Context, null, null, Database);
            var service = (ServiceFacade)FormatterServices.GetUninitializedObject(typeof(ServiceFacade));
            typeof(ServiceFacade).GetField("_loggedUserContext", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, Context);
            typeof(ServiceFacade).GetMethod("PrepareCrashRecoveryManager", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[]
                { CrashRecovery, Database, Remote.Object, handles, _connector.Object, null, _actions, Schedules, access, Synchronization.Object });
            Tasks = new TaskManagementFacade(null, null, null, null, Schedules, null, Database, CrashRecovery, handles, _connector.Object, _actions,
                                             Synchronization.Object, access, null, Context);
        }

        public IBardLocalPath LocalFolder(string name)
        {
            string path = Path.Combine(Folder, name);
            Directory.CreateDirectory(path);
            return IBardLocalPath.Wrap(path);
        }

        /// <summary>The user's remote backup folder, which holds a folder of that name and id.</summary>
        public IFileSystemHandle RemoteFolder(long id, string name)
        {
            var child = new Mock<IDirectory>();
            child.Setup(c => c.Name).Returns(name);
            child.Setup(c => c.DatabaseId).Returns(id);
            var parent = new Mock<IFileSystemHandle>();
            parent.Setup(p => p.GetRemotePath()).Returns(IBardVisualRemotePath.Wrap("galraRix://?udir/backup"));
            parent.Setup(p => p.GetChildIfExists(name)).Returns(child.Object);
            return parent.Object;
        }

        public readonly Mock<IUserQueriesFacade> Remote = new Mock<IUserQueriesFacade>();

        /// <summary>Every remote path that Remote looks up is one file (id 5), as a listing gives it.</summary>
        public void ServeFile()
        {
            var file = new Mock<IFile>();
            file.Setup(f => f.DatabaseId).Returns(5);
            file.Setup(f => f.Attributes).Returns(FileAttributes.Normal);
            file.Setup(f => f.Accept(It.IsAny<IFileSystemElementVisitor>())).Callback<IFileSystemElementVisitor>(v => v.Visit(file.Object));
            Remote.Setup(q => q.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Returns(Mock.Of<IFileSystemHandle>(h => h.GetElement() == file.Object));
        }

        /// <summary>The server's answer for a file it no longer holds, after the transfer's action has made the given (empty) files.</summary>
        public static Exception NotOnStorage(params string[] madeFirst)
        {
            foreach (string path in madeFirst)
                File.WriteAllText(path, "");
            return new FileNotFoundOnStorageException(new ErrorPackageRecievedException(new ErrorInfoPackage(ErrorCodes.FileNotFoundOnStorageServer, Guid.NewGuid())));
        }

        /// <summary>Waits until the task has left the started queue, then stops the sessions.</summary>
        public void RunOut(ITransferTask task)
        {
            for (int i = 0; i < 100 && task.QueueStatus != QueueStatus.ComletedOrFailed; i++)
                System.Threading.Thread.Sleep(100);
            Transfers.Shutdown();
        }
        public TransferTaskManagerStatistics TransferStatistics;
        public TransferTasksManager Transfers;
        public TransferTasksFactory Factory;

        /// <summary>
        /// The user's actions as ServiceFacade.Start joins them: the transfer engine (statistics, a manager whose
        /// sessions are not started, the tasks factory) under the service's own GUI (no client registered); the
        /// remote tree is what Remote gives.
        /// </summary>
        public UserActionsFacade Actions()
        {
            var gui = new ElriDor.API.GuiDispatcher(new SwitchingGuiProvider(new DummyGuiProvider(new AutoDecisionProperties())));
            TransferStatistics = new TransferTaskManagerStatistics(Context, Context.UserTransferLogsDir, _connector.Object, _actions, null);
            TransferStatistics.Start();
            Transfers = new TransferTasksManager(Context, gui, null, CrashRecovery, _connector.Object, TransferStatistics);
            var handles = new SynchronizationDatabaseHandlesManager(Database);
            var factory = Factory = new TransferTasksFactory(Remote.Object, null, Database, gui, handles, _actions, TransferStatistics, Context);
            var access = new SourceAccessManager(Context, null, null, Database);
            CrashRecovery.RegisterFactory(new TransferTasksRecoveryFactory(access, factory, Transfers, TransferStatistics, gui) { SynchronizationManager = Synchronization.Object });
            return new UserActionsFacade(gui, CrashRecovery, handles, Database, _connector.Object, Transfers, TransferStatistics, Remote.Object, factory, _actions,
                                         null, Synchronization.Object, null, null, new LogOnReturnInformation(), access, Context, null);
        }

        public void AddBackup(IBardLocalPath localPath, long remoteId, long? scheduleId = null)
        {
            Tasks.AddFilesBackupTasks(RemoteFolder(remoteId, localPath.GetFileName()),
                                      new NewFilesBackupParams(EncryptionType.None, false, false, scheduleId, false), GuiProviderContext.Empty, localPath);
        }

        public void Dispose()
        {
            CrashRecovery.Dispose();
            Database.Dispose();
            Directory.Delete(Folder, true);
            Directory.Delete(Context.UserTemporaryDir, true);
        }
    }

    public class HighLevelTests
    {
        [Fact]
        public void AddedFileBackupIsStoredAndHandedToTheSynchronization()
        {
            using (var stack = new UserStack())
            {
                IBardLocalPath documents = stack.LocalFolder("Documents"), shared = stack.LocalFolder("Shared");

                // A folder that already is a root (the wizards let it be picked again) is taken as added.
                for (int i = 0; i < 2; i++)
                {
                    stack.AddBackup(documents, 42);
                    stack.Tasks.AddFilesTwoWaySynchronizationTasks(stack.RemoteFolder(43, "Shared"), new NewFilesBackupParams(EncryptionType.None, false, false, null, false),
                                                                   GuiProviderContext.Empty, false, shared);
                }

                Assert.Equal(2, stack.Database.GetRootElements().Count);
                stack.Synchronization.Verify(s => s.AddSynchronizationRoot(shared, true, SynchronizationType.TwoWay), Times.Once());
                ISynchronizationRoot root = stack.Database.GetRootNode(documents);
                Assert.Equal(42, root.DatabaseID);
                Assert.Equal("galraRix://?udir/backup/Documents", root.TargetRemotePath.FullPath);
                Assert.Equal(stack.Schedules.GetDefaultSchedule(ScheduleType.FileBackupDefault).ProfileId, root.ScheduleID);
                Assert.Single(stack.Performed.FindAll(a => a is IAddSynchronizationRootAction));
                stack.Synchronization.Verify(s => s.AddSynchronizationRoot(documents, false, SynchronizationType.OneWay), Times.Once());
                Assert.Empty(stack.CrashRecovery.GetInfoCollection());
            }
        }

        [Fact]
        public void ScheduledTaskOfATriggerSynchronizesTheRootsOfItsSchedule()
        {
            using (var stack = new UserStack())
            {
                var nightly = new Schedule { Name = "nightly", Type = ScheduleType.Normal };
                nightly.Triggers.Add(new DailyTrigger { DaysInterval = 1, BeginTime = TimeSpan.FromHours(2), RepeatInterval = new RepeatInterval() });
                stack.Schedules.Persist(nightly);
                IBardLocalPath photos = stack.LocalFolder("Photos"), documents = stack.LocalFolder("Documents");
                stack.AddBackup(photos, 7, nightly.Id);
                stack.AddBackup(documents, 8);

                // The system task of the trigger runs the client's command line with the trigger's id at 2:00,
                // naming the profile by the hash by which the service finds its facade.
                long triggerId = nightly.Triggers[0].Id.Value;
                Host.RegisteredTask task = stack.TaskHost.GetTask(new TriggerNamingService(stack.Hash).GetTaskName(triggerId));
                Assert.Equal("--triggerId=" + triggerId + " --user=\"" + stack.Hash + "\"", task.Definition.Arguments);
                Assert.Equal(TimeSpan.FromHours(2), task.NextRunTime.Value.TimeOfDay);

                // A server task's databases: the one added with it follows the server task's schedule (id 0).
                var sql = new Mock<ISQLServerBackupFeature> { DefaultValue = DefaultValue.Mock };
                sql.Setup(f => f.Enabled).Returns(true);
                sql.Setup(f => f.BackupConfiguration.GetServerTask("SQL1").ScheduleId).Returns(nightly.Id.Value);
                sql.Setup(f => f.BackupConfiguration.GetAllTasks()).Returns(new[] { 0, nightly.Id.Value }.Select((id, i) =>
                    Mock.Of<IDatabaseBackupTask>(t => t.Server == "SQL1" && t.DatabaseName == "db" + i && t.ScheduleId == id)).ToList());

                stack.Schedules.RunTrigger(triggerId, stack.Synchronization.Object, sql.Object);

                stack.Synchronization.Verify(s => s.SynchronizeNow(It.IsAny<GuiProviderContext>(), photos, It.IsAny<SyncNowMode>()), Times.Once());
                stack.Synchronization.Verify(s => s.SynchronizeNow(It.IsAny<GuiProviderContext>(), documents, It.IsAny<SyncNowMode>()), Times.Never());
                sql.Verify(f => f.SynchronizeNow("SQL1", It.IsIn("db0", "db1"), null, It.IsAny<GuiProviderContext>()), Times.Exactly(2));
            }
        }

        /// <summary>
        /// A server task that adds new databases (AutoAddDBs, as its settings window saves it) does so when a trigger of
        /// its update schedule runs, with its update filter from the database, before the databases are backed up: an
        /// added database, on its server's schedule (id 0), is backed up in the same run.
        /// </summary>
        [Fact]
        public void TriggerOfAServersUpdateScheduleAddsItsNewDatabasesAndBacksThemUp()
        {
            using (var stack = new UserStack())
            {
                var nightly = new Schedule { Name = "nightly", Type = ScheduleType.Normal };
                nightly.Triggers.Add(new DailyTrigger { DaysInterval = 1, BeginTime = TimeSpan.FromHours(2), RepeatInterval = new RepeatInterval() });
                stack.Schedules.Persist(nightly);
                FilterData filter = stack.Database.CreateNewFilter("no skip");
                filter.SQLServerFilterType = FilterType.Deny;
                filter.SQLServerExtensionFilter = "skip*";
                stack.Database.UpdateFilter(filter);
                var sql = new Mock<ISQLServerBackupFeature> { DefaultValue = DefaultValue.Mock };
                sql.Setup(f => f.Enabled).Returns(true);
                sql.Setup(f => f.BackupConfiguration.GetServerTask("SQL1").ScheduleId).Returns(nightly.Id.Value);
                sql.Setup(f => f.BackupConfiguration.GetAllServerTasks()).Returns(new[] { Mock.Of<IDatabaseServerTask>(t =>
                    t.Server == "SQL1" && t.AutoAddDBs && t.UpdateScheduleId == nightly.Id.Value && t.UpdateFilterId == filter.Id) });
                var tasks = new List<IDatabaseBackupTask>();
                sql.Setup(f => f.BackupConfiguration.GetAllTasks()).Returns(tasks);
                // As 011 adds them: the server's databases without a task that the filter allows, on the server's schedule.
                sql.Setup(f => f.AddNewDatabasesBackups("SQL1", It.IsAny<IFileFilter>(), It.IsAny<GuiProviderContext>()))
                   .Callback<string, IFileFilter, GuiProviderContext>((server, updateFilter, context) => tasks.AddRange(new[] { "newdb", "skipdb" }
                       .Where(updateFilter.Allow).Select(name => Mock.Of<IDatabaseBackupTask>(t => t.Server == server && t.DatabaseName == name && t.ScheduleId == 0))));

                stack.Schedules.RunTrigger(nightly.Triggers[0].Id.Value, stack.Synchronization.Object, sql.Object);

                sql.Verify(f => f.SynchronizeNow("SQL1", "newdb", null, It.IsAny<GuiProviderContext>()), Times.Once());
                sql.Verify(f => f.SynchronizeNow("SQL1", "skipdb", null, It.IsAny<GuiProviderContext>()), Times.Never());
            }
        }

        /// <summary>
        /// As 002's TaskDbVM writes a database's schedule back: a database on its server task's schedule (id 0) is
        /// bound on the server under that schedule, and the next log-on's validation leaves it there.
        /// </summary>
        [Fact]
        public void DatabaseOnItsServersScheduleKeepsItAcrossALogOn()
        {
            using (var stack = new UserStack())
            {
                var sql = new Mock<ISQLServerBackupFeature> { DefaultValue = DefaultValue.Mock };
                IDatabaseBackupTask task = Mock.Of<IDatabaseBackupTask>(t => t.Server == "SQL1" && t.ScheduleId == 0);
                sql.Setup(f => f.BackupConfiguration.GetServerTask("SQL1").ScheduleId).Returns(stack.Schedules.GetDefaultSchedule(ScheduleType.DatabaseBackupDefault).ProfileId);
                sql.Setup(f => f.BackupConfiguration.GetAllTasks()).Returns(new[] { task });
                stack.Sql = sql.Object;
                stack.Start();

                new UpdateScheduleTaskVisitor { Scheduler = stack.Schedules }.Visit(task);
                new EnhencedSchedulesMigrationPerformer(stack.Database, sql.Object.BackupConfiguration, null, stack.Schedules, null, null, null, null, stack.Context)
                    .ValidateDBSchedule();

                Assert.Equal(0, task.ScheduleId);
            }
        }

        [Fact]
        public void BackupInterruptedAfterItsRecoveryInfoIsCompletedOnTheNextStart()
        {
            using (var stack = new UserStack())
            {
                IBardLocalPath documents = stack.LocalFolder("Documents");
                stack.Failure = a => a is IAddSynchronizationRootAction ? new ConnectionLostException(new IOException("server gone")) : null;

                Assert.Throws<ConnectionLostException>(() => stack.AddBackup(documents, 42));
                Assert.Equal(42, stack.Database.GetRootNode(documents).DatabaseID);
                Assert.IsType<BackupToIBardRecoveryInfo>(Assert.Single(stack.CrashRecovery.GetInfoCollection()).Key);

                // The next start: a new manager over the same file, its infos loaded, the start-up cycle run.
                stack.Failure = a => null;
                stack.Start();
                stack.CrashRecovery.Load();
                new CrashRecoveryChronServant(stack.CrashRecovery).DoImmediateWork(CrashRecoveryCycleType.Startup);

                Assert.Single(stack.Performed.FindAll(a => a is IAddSynchronizationRootAction));
                stack.Synchronization.Verify(s => s.AddSynchronizationRoot(documents, true, SynchronizationType.OneWay), Times.Once());
                Assert.Empty(stack.CrashRecovery.GetInfoCollection());
            }
        }

        private static readonly IBardVisualRemotePath Backup = IBardVisualRemotePath.Wrap("galraRix://?udir/backup");

        [Fact]
        public void UploadedFileJoinsATransferGroupOverItsSourceConnection()
        {
            using (var stack = new UserStack())
            {
                UserActionsFacade actions = stack.Actions();
                IBardLocalPath file = stack.LocalFolder("Documents").Combine("a.txt");
                File.WriteAllText(file.FullPath, "content");

                IUploadTransferTask task = actions.CopyToIBard(Backup, file, null, AddItemEffect.Copy, new RemoteFileDescription(EncryptionType.None, false, false),
                                                               false, GuiProviderContext.Empty, new ConstOverwriteDecisionProvider(false, true)).Single();

                Assert.Same(task, stack.Transfers.TasksList.Single());
                Assert.True(stack.TransferStatistics.ExistsTransferGroup(task.TransferGroup.TransferGroupId));
                Assert.True(task.TransferGroup.ContainsTransferTask(task.Id));
                Assert.Equal(7, task.TransferGroup.SourceConnection.GetInfo(file).Length);
                // A log-off stops the statistics; the next log-on's recovery recreates the group under its id, over its log.
                stack.TransferStatistics.Stop();
                new TransferTaskManagerStatistics(stack.Context, stack.Context.UserTransferLogsDir, null, null, null).CreateTransferGroup(task.TransferGroup.TransferGroupId, null, GuiProviderContext.Empty);
                // Its 5-minute cycle queues the upload again, which keeps a record while it runs.
                stack.Start();
                stack.Actions();
                stack.CrashRecovery.Load();
                new CrashRecoveryChronServant(stack.CrashRecovery).Serve();
                Assert.Single(stack.CrashRecovery.GetInfoCollection());
            }
        }

        [Fact]
        public void DownloadWithoutOverwriteProviderAsksTheGuiAboutALocalFile()
        {
            using (var stack = new UserStack())
            {
                UserActionsFacade actions = stack.Actions();
                IBardLocalPath folder = stack.LocalFolder("Restored");
                File.WriteAllText(folder.Combine("a.txt").FullPath, "local");
                var remote = new Mock<IFileSystemHandle>();
                remote.Setup(h => h.GetElement()).Returns(new Mock<IFile>().Object);
                stack.Remote.Setup(q => q.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Returns(remote.Object);

                // As 002's RecoverToSpecifiedLocationCommand restores: no overwrite decision provider.
                ITransferTask task = actions.Restore(Backup.Combine("a.txt"), (MountedLocalPath)folder, "a.txt", GuiProviderContext.Empty, null).Single();
                task.Start(new Mock<IRemoteActionSession>().Object);

                // The service's own GUI keeps the local file.
                Assert.Equal(TransferStatus.Stopped, task.Status);
                Assert.Equal("local", File.ReadAllText(folder.Combine("a.txt").FullPath));
            }
        }

        [Fact]
        public void RestoreCutByStopsIsDownloadedAfterTheNextStart()
        {
            using (var stack = new UserStack())
            {
                IBardLocalPath target = stack.LocalFolder("Restored").Combine("a.txt");
                stack.ServeFile();
                stack.Actions().Restore(Backup.Combine("a.txt"), (MountedLocalPath)target.GetParent(), "a.txt", GuiProviderContext.Empty, null);

                // Cut by a stop: the download's target stands, as its action makes it first. The next start's
                // start-up cycle queues the restore again, and the service's own GUI recovers it; cut again
                // while it resumes, the start after queues it again.
                File.WriteAllText(target.FullPath, "");
                for (int start = 0; start < 2; start++)
                {
                    stack.Start();
                    stack.Actions();
                    stack.CrashRecovery.Load();
                    new CrashRecoveryChronServant(stack.CrashRecovery).DoImmediateWork(CrashRecoveryCycleType.Startup);
                }
                stack.Failure = a => { File.WriteAllText(target.FullPath, "restored"); return null; };
                ITransferTask task = stack.Transfers.TasksList.Single();
                Assert.Single(stack.CrashRecovery.GetInfoCollection());
                stack.Transfers.StartTransferSessions();
                stack.RunOut(task);

                Assert.Equal(TransferStatus.Completed, task.Status);
                Assert.Empty(stack.CrashRecovery.GetInfoCollection());
            }
        }

        [Fact]
        public void RestoreRefusedByTheServerLeavesNoFileWhereThereWasNone()
        {
            using (var stack = new UserStack())
            {
                IBardLocalPath target = stack.LocalFolder("Restored").Combine("a.txt");
                stack.ServeFile();
                // The download's action makes its target and partial file, then the server refuses the file (removed after the listing).
                stack.Failure = a => UserStack.NotOnStorage(target.FullPath, target.FullPath + ".part");
                UserActionsFacade actions = stack.Actions();
                stack.Transfers.StartTransferSessions();

                ITransferTask task = actions.Restore(Backup.Combine("a.txt"), (MountedLocalPath)target.GetParent(), "a.txt", GuiProviderContext.Empty, null).Single();
                stack.RunOut(task);

                Assert.Empty(Directory.GetFiles(target.GetParent().FullPath));
            }
        }

        /// <summary>
        /// A two-way update that the server refuses (the file was deleted meanwhile) takes away its temporary and
        /// partial files, which the next pass would upload as the user's.
        /// </summary>
        [Fact]
        public void UpdateRefusedByTheServerLeavesNoTemporaryFile()
        {
            using (var stack = new UserStack())
            {
                IBardLocalPath target = stack.LocalFolder("Shared").Combine("a.txt");
                stack.ServeFile();
                // The update's action makes its temporary and partial files, then the server refuses the file.
                stack.Failure = a => UserStack.NotOnStorage(target.FullPath + ".update.tmp", target.FullPath + ".update.tmp.part");
                stack.Actions();
                stack.Factory.Initialize(stack.Synchronization.Object);
                stack.Transfers.StartTransferSessions();

                ITransferTask task = stack.Factory.CreateUpdateTask(Backup.Combine("a.txt"), target, Mock.Of<ISynchronizationRoot>(), Mock.Of<ITransferGroup>(),
                    new ConstDownloadOverwriteDecisionProvider(ApproachToLocalFileOnDownload.Overwrite, ApproachToLocalFileOnDownload.Overwrite),
                    TransferAction.Download, 0, GuiProviderContext.Empty);
                stack.Transfers.AddToQueue(task);
                stack.RunOut(task);

                Assert.Empty(Directory.GetFiles(target.GetParent().FullPath));
            }
        }

        [Fact]
        public void UploadedFolderQueuesItsContentsAfterIt()
        {
            using (var stack = new UserStack())
            {
                UserActionsFacade actions = stack.Actions();
                IBardLocalPath docs = stack.LocalFolder("Docs");
                Directory.CreateDirectory(docs.Combine("sub").FullPath);
                File.WriteAllText(docs.Combine("a.txt").FullPath, "a");
                File.WriteAllText(docs.Combine("sub").Combine("c.txt").FullPath, "c");

                // As 002's RemoteActionsService copies.
                actions.CopyToIBard(Backup, new[] { docs }, AddItemEffect.Copy, new RemoteFileDescription(EncryptionType.None, false, false), false,
                                    GuiProviderContext.Empty, null);

                Assert.Equal(new[] { "Docs", "Docs/a.txt", "Docs/sub", "Docs/sub/c.txt" }.Select(p => Backup.FullPath + "/" + p),
                             stack.Transfers.TasksList.Select(t => t.RemotePath.FullPath));
            }
        }

        /// <summary>
        /// A deletion with revision check that the server refuses (the file changed since) forgets the element
        /// here and leaves no recovery record.
        /// </summary>
        [Fact]
        public void RefusedDeletionLeavesNoRecoveryRecord()
        {
            using (var stack = new UserStack())
            {
                UserActionsFacade actions = stack.Actions();
                stack.Remote.Setup(q => q.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>()))
                     .Returns(Mock.Of<IFileSystemHandle>(h => h.GetElement() == Mock.Of<IFile>(f => f.DatabaseId == 8)));
                stack.Failure = a => new FileRevisionMismatchException(new ErrorPackageRecievedException(
                    new ErrorInfoPackage(ErrorCodes.FileRevisionMismatchException, Guid.NewGuid())));

                actions.DeleteFromIBardWithRevisionCheck(GuiProviderContext.Empty, Backup.Combine("a.txt"), 0);
                Assert.Empty(stack.CrashRecovery.GetInfoCollection());
            }
        }

        /// <summary>As 002's AddFolderCommand and 019's shell command create a folder: a name that is no remote path part is refused.</summary>
        [Fact]
        public void FolderWithAnInvalidNameIsRefused()
        {
            using (var stack = new UserStack())
            {
                UserActionsFacade actions = stack.Actions();
                IFileSystemHandle parent = Mock.Of<IFileSystemHandle>(h => h.GetElement() == Mock.Of<IDirectory>(d => d.DatabaseId == 7));
                foreach (string name in new[] { "", "bad/name" })
                    Assert.Throws<JalraNia.HighLevelLogic.Exceptions.InvalidFolderNameException>(() => actions.CreateFolder(parent, name, EncryptionType.None));

                actions.CreateFolder(parent, "good", EncryptionType.None);
                Assert.Single(stack.Performed.OfType<JalraNia.RemoteCommunication.Actions.Upload.IAddRemoteAction>());
            }
        }

        /// <summary>
        /// As 019's MoveItemHandler moves: a folder inside a two-way folder moves on the server and locally, its rows
        /// keeping their ids under the new paths (so nothing is deleted and downloaded again).
        /// </summary>
        [Fact]
        public void MoveInsideASynchronizedFolderMovesTheLocalFolderWithItsRows()
        {
            using (var stack = new UserStack())
            {
                IBardLocalPath shared = stack.LocalFolder("Shared");
                IBardVisualRemotePath remote = Backup.Combine("Shared");
                stack.Tasks.AddFilesTwoWaySynchronizationTasks(stack.RemoteFolder(43, "Shared"), new NewFilesBackupParams(EncryptionType.None, false, false, null, false),
                                                               GuiProviderContext.Empty, false, shared);
                foreach (string name in new[] { "Dest", "a_b", "a_b/sub", "a_b/sub/k.txt" })
                {
                    if (name.EndsWith(".txt")) File.WriteAllText(shared.Combine(name).FullPath, "k"); else Directory.CreateDirectory(shared.Combine(name).FullPath);
                    stack.Database.AddToSynchronizationAsNonRoot(shared.Combine(name), remote.Combine(name), name.EndsWith(".txt") ? LocalElementStatus.LocalFile
                        : LocalElementStatus.LocalDirectory, LastTransferStatus.Synchronized, DateTime.Now, null);
                }
                long? id = ((SynchronizedElementData)stack.Database.GetElementData(remote.Combine("a_b/sub/k.txt"))).Id;
                stack.ServeFile();
                stack.Remote.Setup(q => q.ObtainFileSystemHandle(It.IsAny<InternalPath>())).Returns<InternalPath>(p =>
                    Mock.Of<IFileSystemHandle>(h => h.GetRemotePath() == remote.Combine(p.Last == 1 ? "a_b" : "Dest")));

                stack.Actions().MoveInIBard(new FolderChildrenIdsGroup(new InternalPath(new ulong[] { 1 })), new InternalPath(new ulong[] { 2 }), GuiProviderContext.Empty);

                Assert.False(Directory.Exists(shared.Combine("a_b").FullPath));
                Assert.Equal("k", File.ReadAllText(shared.Combine("Dest/a_b/sub/k.txt").FullPath));
                ISynchronizedElement moved = stack.Database.GetElementData(remote.Combine("Dest/a_b/sub/k.txt"));
                Assert.Equal(id, ((SynchronizedElementData)moved).Id);
                Assert.Equal(shared.Combine("Dest/a_b/sub/k.txt"), moved.LocalPath);
                Assert.Empty(stack.CrashRecovery.GetInfoCollection());
            }
        }

        /// <summary>
        /// As 002's RenameCommand renames: a two-way root renamed on the server keeps its task (schedule, filter,
        /// remote folder, two-way) under its new paths, and the engine follows it there as the start registers it.
        /// </summary>
        [Fact]
        public void RenamedRootKeepsItsTaskAndIsSynchronizedUnderItsNewPath()
        {
            using (var stack = new UserStack())
            {
                IBardLocalPath shared = stack.LocalFolder("Shared"), renamed = IBardLocalPath.Wrap(Path.Combine(stack.Folder, "Renamed"));
                stack.Tasks.AddFilesTwoWaySynchronizationTasks(stack.RemoteFolder(43, "Shared"), new NewFilesBackupParams(EncryptionType.None, false, false, 1, false),
                                                               GuiProviderContext.Empty, false, shared);
                stack.ServeFile();
                stack.Remote.Setup(q => q.ObtainFileSystemHandle(It.IsAny<InternalPath>())).Returns(Mock.Of<IFileSystemHandle>(h => h.GetRemotePath() == Backup.Combine("Shared")));

                stack.Actions().RenameWithIBardWithGui(null, new InternalPath(new ulong[] { 1 }), "Renamed", GuiProviderContext.Empty);

                ISynchronizationRoot root = Assert.Single(stack.Database.GetRootElements());
                Assert.Equal(renamed, root.LocalPath);
                Assert.Equal(Backup.Combine("Renamed"), root.TargetRemotePath);
                Assert.Equal(new object[] { 1L, 43L, true }, new object[] { root.ScheduleID, root.DatabaseID, root.TwoWaySync });
                stack.Synchronization.Verify(s => s.RemoveSynchronizationRoot(shared, false), Times.Once());
                stack.Synchronization.Verify(s => s.AddSynchronizationRoot(renamed, false, SynchronizationType.Download), Times.Once());
            }
        }

        /// <summary>A rename the server refuses because the name is taken leaves no record for the next start to carry out.</summary>
        [Fact]
        public void RenameRefusedForATakenNameLeavesTheRootAndNoRecoveryRecord()
        {
            using (var stack = new UserStack())
            {
                IBardLocalPath shared = stack.LocalFolder("Shared");
                stack.Tasks.AddFilesTwoWaySynchronizationTasks(stack.RemoteFolder(43, "Shared"), new NewFilesBackupParams(EncryptionType.None, false, false, 1, false),
                                                               GuiProviderContext.Empty, false, shared);
                stack.ServeFile();
                stack.Remote.Setup(q => q.ObtainFileSystemHandle(It.IsAny<InternalPath>())).Returns(Mock.Of<IFileSystemHandle>(h => h.GetRemotePath() == Backup.Combine("Shared")));
                stack.Failure = a => a is IChangeFileNameAction
                    ? new FileAlreadyExistsException(new ErrorPackageRecievedException(new ErrorInfoPackage(ErrorCodes.FileAlreadyExists, Guid.NewGuid()))) : null;

                Assert.Throws<RemoteElementAlreadyExistException>(() =>
                    stack.Actions().RenameWithIBardWithGui(null, new InternalPath(new ulong[] { 1 }), "Taken", GuiProviderContext.Empty));

                Assert.Empty(stack.CrashRecovery.GetInfoCollection());
                Assert.Equal(shared, Assert.Single(stack.Database.GetRootElements()).LocalPath);
            }
        }

        /// <summary>
        /// A rename cut off before the local move is finished at the next start only where the server renamed: the rows stay
        /// when the server still has the old name, and follow the local folder, moved first, when it has only the new one.
        /// </summary>
        [Fact]
        public void InterruptedRenameIsFinishedAtTheNextStartOnlyWhereTheServerRenamed()
        {
            using (var stack = new UserStack())
            {
                IBardLocalPath shared = stack.LocalFolder("Shared"), renamed = IBardLocalPath.Wrap(Path.Combine(stack.Folder, "Renamed"));
                File.WriteAllText(Path.Combine(shared.FullPath, "a.txt"), "a");
                stack.Tasks.AddFilesTwoWaySynchronizationTasks(stack.RemoteFolder(43, "Shared"), new NewFilesBackupParams(EncryptionType.None, false, false, 1, false),
                                                               GuiProviderContext.Empty, false, shared);
                stack.ServeFile();
                stack.Remote.Setup(q => q.ObtainFileSystemHandle(It.IsAny<InternalPath>())).Returns(Mock.Of<IFileSystemHandle>(h => h.GetRemotePath() == Backup.Combine("Shared")));
                Action restart = () =>
                {
                    stack.Start();
                    stack.CrashRecovery.Load();
                    new CrashRecoveryChronServant(stack.CrashRecovery).DoImmediateWork(CrashRecoveryCycleType.Startup);
                    Assert.Empty(stack.CrashRecovery.GetInfoCollection());
                };

                // The connection is lost while the server's own folder P stands: it renamed nothing.
                stack.Failure = a => a is IChangeFileNameAction ? new ConnectionLostException(new IOException("server gone")) : null;
                Assert.Throws<ConnectionLostException>(() => stack.Actions().RenameWithIBardWithGui(null, new InternalPath(new ulong[] { 1 }), "P", GuiProviderContext.Empty));
                stack.Remote.Setup(q => q.IsExists(It.IsAny<IBardVisualRemotePath>())).Returns(true);
                restart();
                Assert.Equal(shared, Assert.Single(stack.Database.GetRootElements()).LocalPath);

                // The server renames, and the service stops before the local move.
                stack.Failure = a => null;
                stack.Synchronization.Setup(s => s.RemoveSynchronizationRoot(shared, false)).Throws(new IOException("stopped"));
                Assert.Throws<IOException>(() => stack.Actions().RenameWithIBardWithGui(null, new InternalPath(new ulong[] { 1 }), "Renamed", GuiProviderContext.Empty));
                stack.Remote.Setup(q => q.IsExists(Backup.Combine("Shared"))).Returns(false);
                restart();
                Assert.Equal(renamed, Assert.Single(stack.Database.GetRootElements()).LocalPath);
                Assert.Equal("a", File.ReadAllText(Path.Combine(renamed.FullPath, "a.txt")));
            }
        }

        [Fact]
        public void ChangedTransferLimitsAreKeptAcrossAReopen()
        {
            using (var stack = new UserStack())
            {
                ProfileConfiguration configuration = ProfileConfiguration.Open(stack.Context.ProfileConfigurationFilePath, UserStack.Login);
                int changes = 0;
                configuration.TransferLimitsChanged += (s, e) => changes++;

                configuration.UploadLimit = 256;
                configuration.DownloadLimit = 1024;

                Assert.Equal(2, changes);
                ProfileConfiguration reopened = ProfileConfiguration.Open(stack.Context.ProfileConfigurationFilePath, UserStack.Login);
                Assert.Equal(256, reopened.UploadLimit);
                Assert.Equal(1024, reopened.DownloadLimit);
            }
        }

        /// <summary>
        /// A log-off (ServiceFacade.Stop) of a user whose log-on registered its servants on the facade's
        /// ChronMaster, which the next log-on of the same facade reuses: none of them is left there.
        /// </summary>
        [Fact]
        public void LogOffTakesTheUsersServantsOffTheKeptChronMaster()
        {
            var facade = (ServiceFacade)FormatterServices.GetUninitializedObject(typeof(ServiceFacade));
            var addressing = new Mock<IServersAddressing>();
            addressing.Setup(a => a.GetCurrentAddress(AddressName.ServiceAddress)).Returns("http://127.0.0.1:1/");
            var feed = (OnlineBackupFeed)FormatterServices.GetUninitializedObject(typeof(OnlineBackupFeed));
            Set(feed, "tunnel", NewConsumer(addressing.Object, Mock.Of<IIB24Profiles>()));
            // The user's servants as the log-on registers them, then the statistics' and the database backup's own.
            var servants = new[] { typeof(CrashRecoveryChronServant), typeof(UserMessagesChronServant), typeof(RemovedSynchronizationChronServant), typeof(UserMessagesChronServant),
                                   typeof(DatabaseBackupChronServant) }
                .Select(t => (ChronServant)FormatterServices.GetUninitializedObject(t)).ToArray();
            var statistics = new Mock<IUploadTasksStatistics>();
            statistics.Setup(s => s.TransferStatisticsQSSN).Returns(servants[3]);
            var chronMaster = new ChronMaster();
            foreach (ChronServant servant in servants)
                chronMaster.RegisterServant(servant);
            Set(facade, "_loginLock", new object());
            Set(facade, "_safeConnectionStateChangedEvent", new ThreadSafeEventWrapper<ServersAvailabilityChangedEventArgs>());
            Set(facade, "_guiDispatcher", new ElriDor.API.GuiDispatcher(new SwitchingGuiProvider(new DummyGuiProvider(new AutoDecisionProperties()))));
            Set(facade, "_webServices", feed);
            Set(facade, "_shadowManager", new ShadowCopyManager(null, false, Mock.Of<ISynchronizationDatabase>(), new ProfileConfiguration(), null, null));
            Set(facade, "_transferTasksManager", new Mock<ITransferTasksManager> { DefaultValue = DefaultValue.Mock }.Object);
            var sqlServerBackup = new SQLServerBackupFeature(true);
            Set(sqlServerBackup, "backgroundTask", servants[4]);
            Set(facade, "_sqlServerBackup", sqlServerBackup);
            Set(facade, "_crashRecoveryManager", Mock.Of<ICrashRecoveryManager>());
            Set(facade, "_backgroundSynchronization", Mock.Of<ISynchronizationManager>());
            Set(facade, "_userQueriesFacade", Mock.Of<IUserQueriesFacade>());
            Set(facade, "_statistics", statistics.Object);
            Set(facade, "_accessManager", new SourceAccessManager(null, null, null, null));
            Set(facade, "_profileConfiguration", new ProfileConfiguration());
            Set(facade, "_crashRecoveryBackgroundWorker", servants[0]);
            Set(facade, "_userMessagesManager", servants[1]);
            Set(facade, "_synchronizationRemovalManager", servants[2]);
            Set(facade, "_chronMaster", chronMaster);
            typeof(ServiceFacade).GetProperty("Credentials").SetValue(facade, Mock.Of<ISidCredentials>());
            facade.IsLogged = true;

            facade.Stop(false);

            Assert.False(facade.IsLogged);
            Assert.Empty((List<ChronServant>)typeof(ChronMaster).GetField("_servants", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chronMaster));
        }
    }
}
