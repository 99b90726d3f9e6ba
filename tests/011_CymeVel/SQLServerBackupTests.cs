using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;
using CymeVel.DatabaseCommon;
using CymeVel.SQLServerDatabaseBackup;
using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;
using CymeVel.SQLServerDatabaseBackup.Exceptions;
using CymeVel.SQLServerDatabaseBackup.Remote;
using DatabaseCommonTools;
using JalraNia.Configuration;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using JalraNia.RemoteCommunication.RSync;
using JalraNia.TaskScheduler;
using LorvaRex;
using LorvaRex.TransferTasks;
using Moq;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages;
using RSyncLib.Exceptions;
using selriFen.WPF_Model.Visitors;
using Xunit;

namespace Tests.SQLServerBackup
{
    /// <summary>
    /// The SQL Server database backup feature (011) on the SQL Server stand-in (a server is a folder
    /// of the data folder, a database a .mdf file) and a loopback RSync peer. The local tables are
    /// made by 011's own creation script. The scheduled chain (DatabaseBackupChronServant's
    /// SynchronizeNow and Serve) wraps the temporary folder with IBardLocalPath.Wrap, which takes
    /// Windows paths only; here the engine and the servant's clean-up are driven directly.
    /// </summary>
    [Collection("SmoStandIn")]
    public class SQLServerBackupTests : IDisposable
    {
        const string Server = "SQLHOST";
        const string Database = "Sales";
        static readonly IBardVisualRemotePath Target = IBardVisualRemotePath.Wrap("galraRix://?udir/SQL");

        readonly string _root = Path.Combine(Path.GetTempPath(), "CymeVelTests_" + Guid.NewGuid().ToString("N"));
        readonly string _databaseFile;
        readonly ProfileConfiguration _profile = new ProfileConfiguration();
        readonly Mock<IRSyncConnector> _connector = new Mock<IRSyncConnector>();
        readonly Mock<IScheduler> _scheduler = new Mock<IScheduler>();
        readonly Mock<IGuiDispatcher> _gui = new Mock<IGuiDispatcher> { DefaultValue = DefaultValue.Mock };
        readonly Mock<IUploadTasksStatistics> _statistics = new Mock<IUploadTasksStatistics>();
        readonly Mock<IUserQueriesFacade> _remote = new Mock<IUserQueriesFacade>();
        readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        readonly List<TcpClient> _clients = new List<TcpClient>();

        public SQLServerBackupTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "data", Server));
            Directory.CreateDirectory(Path.Combine(_root, "tmp"));
            Environment.SetEnvironmentVariable("SMOSTANDIN_DATAFOLDER", Path.Combine(_root, "data"));
            _databaseFile = Path.Combine(_root, "data", Server, Database + ".mdf");
            var content = new byte[512 * 1024];
            new Random(11).NextBytes(content);
            File.WriteAllBytes(_databaseFile, content);
            _profile.TemporaryPath = Path.Combine(_root, "tmp");
            _statistics.Setup(s => s.GenerateNewTaskGuid()).Returns(Guid.NewGuid);
            _listener.Start();
        }

        public void Dispose()
        {
            _clients.ForEach(client => client.Close());
            _listener.Stop();
            Environment.SetEnvironmentVariable("SMOSTANDIN_DATAFOLDER", null);
            Directory.Delete(_root, true);
        }

        string SynchDatabase
        {
            get { return Path.Combine(_root, "synch.dat"); }
        }

        /// <summary>
        /// The feature as the service initializes it, on a local database with 011's tables.
        /// </summary>
        SQLServerBackupFeature Feature(bool enabled)
        {
            if (!File.Exists(SynchDatabase))
            {
                SQLiteConnection.CreateFile(SynchDatabase);
                using (var connection = new SQLiteConnection("Data Source=" + SynchDatabase))
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    // dbcreate, under the name ColumnNameLookup gives it (ResourceStrings.GetLocalizedMessage1).
                    command.CommandText = new ResourceManager("-1949506444", typeof(SQLServerBackupFeature).Assembly).GetString("-1949506499");
                    command.ExecuteNonQuery();
                }
            }
            var synchronizationDatabase = new Mock<ISynchronizationDatabase> { DefaultValue = DefaultValue.Mock };
            synchronizationDatabase.Setup(d => d.GetScheduleName(It.IsAny<long>())).Returns("Nightly");
            var crashRecovery = new Mock<ICrashRecoveryManager> { DefaultValue = DefaultValue.Mock };
            var compression = new Mock<AbstractPackageCompressionFeature>();
            var lockable = new LockableDatabase();
            var feature = new SQLServerBackupFeature(enabled);
            feature.Initialize(new LocalDatabaseCreationHandle(lockable, SynchDatabase, 0), new SQLiteConnectionProvider(SynchDatabase),
                new LocalDatabaseCreationHandle(lockable, Path.Combine(_root, "old.dat"), 0), new Mock<ITransferTasksManager>().Object,
                new Mock<IActionsAbstractFactory>().Object, new InternetConnectionChronServant(_connector.Object, null),
                _remote.Object, synchronizationDatabase.Object, new Mock<IStreamDecoratorProviderFactory>().Object,
                new Mock<ISynchronizationDatabaseHandlesManager> { DefaultValue = DefaultValue.Mock }.Object, _gui.Object, _connector.Object, crashRecovery.Object,
                compression.Object, _scheduler.Object, _profile, "S-1-5-21-7", _statistics.Object,
                new Mock<ISourceAccessManager>().Object, new Mock<ICredentialsStore>().Object, new Mock<Utils.ILoggedUserContext>().Object);
            return feature;
        }

        /// <summary>
        /// Sessions of the connector run their action on a loopback connection whose other end plays
        /// the RSync server.
        /// </summary>
        Task ServeOnce(Action<PackageOrientedStream> server)
        {
            var client = new TcpClient();
            lock (_clients)
                _clients.Add(client);
            Task<TcpClient> accept = _listener.AcceptTcpClientAsync();
            client.Connect(IPAddress.Loopback, ((IPEndPoint)_listener.LocalEndpoint).Port);
            var session = new Mock<IRemoteActionSession>();
            session.Setup(s => s.BaseStream).Returns(new PackageOrientedStream(client.GetStream()));
            session.Setup(s => s.PerformAction(It.IsAny<IRemoteAction>())).Callback<IRemoteAction>(action => action.ExecuteAction(session.Object));
            _connector.Setup(c => c.CreateSingleActionSession()).Returns(session.Object);
            return Task.Run(() =>
            {
                lock (_clients)
                    _clients.Add(accept.Result);
                server(new PackageOrientedStream(accept.Result.GetStream()));
            });
        }

        IDatabaseBackupTask AddTask(SQLServerBackupFeature feature, Action<SetUpNewDatabaseBackupPackageV2> seen)
        {
            Task server = ServeOnce(stream =>
            {
                seen(new SetUpNewDatabaseBackupPackageV2(stream.ReadPackage()));
                stream.SendPackage(new NumberValuePackage(42));
            });
            feature.AddNewDatabaseBackupTask(Database, new NewDBBackupParams(Server, 5, AuthenticationType.WindowsNT, null, null, Target, 0, 3, false, false),
                GuiProviderContext.Empty);
            Assert.True(server.Wait(TimeSpan.FromSeconds(30)));
            return feature.BackupConfiguration.GetTaskFromServer(Server, Database);
        }

        BackupInformationData Backup(IDatabaseBackupTask task, DateTime time)
        {
            return new DatabaseBackupPerformer(_gui.Object, _profile, new Mock<ICredentialsStore>().Object)
                .DoBackup(task, new BackupFileNameFilter(task.Server, task.DatabaseName), time, new DBBackupOptions());
        }

        /// <summary>
        /// Adding a task sends the set-up package (user, server, database, limit, schedule name),
        /// stores the task with the id the server gave and its server task, and wants a full
        /// backup first.
        /// </summary>
        [Fact]
        public void AddingTaskStoresItAndSendsSetUpPackage()
        {
            SetUpNewDatabaseBackupPackageV2 request = null;
            IDatabaseBackupTask task = AddTask(Feature(true), package => request = package);

            Assert.Equal(new object[] { "S-1-5-21-7", Server, Database, 5u, "Nightly" },
                new object[] { request.Sid, request.ServerName, request.DatabaseName, request.MaxBackupsAmount, request.ScheduleName });
            Assert.Equal(42L, task.BackupInfoIdOnServer);
            Assert.Equal(Target.FullPath, task.TargetRemotePath.FullPath);
            Assert.True(task.ForceFullBackup);
            IDatabaseBackupTask again = Feature(true).BackupConfiguration.GetTaskFromServer(42);
            Assert.Equal(task.TemporaryLocalPath, again.TemporaryLocalPath);
            Assert.Equal(AuthenticationType.WindowsNT, again.AuthenticationType);
            Assert.Equal(3u, Feature(true).BackupConfiguration.GetServerTask(Server).MaxIncrementalBackupsAmount);
        }

        /// <summary>
        /// The server task keeps the limit of backups that the task was added with, so an edit of the
        /// task as the client writes it (UpdateTaskVisitor) sends that limit again, not 1.
        /// </summary>
        [Fact]
        public void EditOfTaskSendsLimitItWasAddedWith()
        {
            SQLServerBackupFeature feature = Feature(true);
            IDatabaseBackupTask task = AddTask(feature, package => { });
            UpdateDatabaseBackupPackage update = null;
            Task server = ServeOnce(stream => update = new UpdateDatabaseBackupPackage(stream.ReadPackage()));

            new UpdateTaskVisitor { SQLServerBackupFeature = feature }.Visit(task);

            Assert.True(server.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(new object[] { 42UL, 5u }, new object[] { update.DatabaseBackupId, update.MaxBackupLimit });
        }

        /// <summary>
        /// A database added to follow its server task's schedule (id 0), whose set-up the server
        /// refuses as it lacks the schedule, has the server task's schedule stored before the set-up
        /// is sent again.
        /// </summary>
        [Fact]
        public void SetUpOnServerScheduleStoresThatScheduleWhenServerLacksIt()
        {
            SQLServerBackupFeature feature = Feature(true);
            Task server = ServeOnce(stream =>
            {
                stream.ReadPackage();
                stream.SendPackage(new NumberValuePackage(42));
            });
            feature.AddNewDatabaseBackupTask(Database, new NewDBBackupParams(Server, 5, AuthenticationType.WindowsNT, null, null, Target, 7, 3, false, false),
                GuiProviderContext.Empty);
            Assert.True(server.Wait(TimeSpan.FromSeconds(30)));
            var nightly = new Schedule { Name = "Nightly" };
            _scheduler.Setup(s => s.GetSchedule(7)).Returns(nightly);
            var session = new Mock<IRemoteActionSession>();
            session.SetupSequence(s => s.PerformAction(It.IsAny<IRemoteAction>()))
                .Throws(new ScheduleNotFoundException(new ErrorPackageRecievedException(new ErrorInfoPackage(ErrorCodes.ScheduleNotFound, Guid.NewGuid()))))
                .Pass();
            _connector.Setup(c => c.CreateSingleActionSession()).Returns(session.Object);

            feature.AddNewDatabaseBackupTask("Stock", new NewDBBackupParams(Server, 5, AuthenticationType.WindowsNT, null, null, Target, 0, 3, false, false),
                GuiProviderContext.Empty);

            _scheduler.Verify(s => s.Persist(nightly), Times.Once());
            session.Verify(s => s.PerformAction(It.IsAny<IRemoteAction>()), Times.Exactly(2));
        }

        /// <summary>
        /// The first backup of a task is full: SQL Server writes the file into the task's temporary
        /// folder, and the feature's factory makes the upload task that ties it to the backup on the
        /// server, under the name the filter gives it, in the transfer group.
        /// </summary>
        [Fact]
        public void FullBackupWritesFileAndMakesUploadTask()
        {
            SQLServerBackupFeature feature = Feature(true);
            IDatabaseBackupTask task = AddTask(feature, package => { });
            var time = new DateTime(2024, 5, 6, 7, 8, 9);

            BackupInformationData backup = Backup(task, time);

            Assert.Equal(DBBackupType.Full, backup.Type);
            Assert.Equal(Path.Combine(_profile.TemporaryPath, task.TemporaryLocalPath), Path.GetDirectoryName(backup.PathToFile));
            Assert.True(new FileInfo(backup.PathToFile).Length > new FileInfo(_databaseFile).Length);
            var filter = new BackupFileNameFilter(Server, Database);
            Assert.True(filter.MatchesFileName(Path.GetFileName(backup.PathToFile)));

            IBardLocalPath local = MountedLocalPath.Wrap(backup.PathToFile);
            var info = new Mock<IFSInfo>();
            info.Setup(i => i.LocalPath).Returns(local);
            var group = new Mock<ITransferGroup> { DefaultValue = DefaultValue.Mock };
            string remoteName = filter.GetMediaSetSuffix(time, backup.Type, false);
            IDatabaseBackupUploadTransferTask upload = feature.TasksFactory.CreateUploadDatabaseBackupTask(local, info.Object, task.TargetRemotePath,
                new Mock<IUploadOverwriteDecisionProvider>().Object, feature, new RemoteFileDescription(false, false, false),
                new Mock<ITransferToken>().Object, remoteName, task, backup, group.Object);

            Assert.Equal(DBBackupType.Full, upload.BackupType);
            Assert.Equal(42L, upload.BackupInfoIDOnServer);
            Assert.Equal(Target.Combine(remoteName).FullPath, upload.RemotePath.FullPath);
            Assert.Equal("SQLHOST_Sales_20240506_070809_f.bak", remoteName);
            group.Verify(g => g.AddTransferTask(upload));
        }

        /// <summary>
        /// An upload of a backup that ends finished (the server took the file, the queue then ends
        /// the task as completed) removes the backup file and its recovery record, so no later start
        /// sends the backup again.
        /// </summary>
        [Fact]
        public void FinishedBackupUploadRemovesItsFileAndRecord()
        {
            SQLServerBackupFeature feature = Feature(true);
            IDatabaseBackupTask task = AddTask(feature, package => { });
            BackupInformationData backup = Backup(task, new DateTime(2024, 5, 6, 7, 8, 9));
            var folder = Mock.Of<IDirectory>(d => d.DatabaseId == 7 && d.HasWritePrivilege);
            _remote.As<ISimplifiedUserQueriesFacade>().Setup(r => r.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Returns(Mock.Of<IFileSystemHandle>(h => h.GetElement(It.IsAny<RefreshPriority>()) == folder));
            var info = Mock.Of<IFSInfo>(i => i.LocalPath == MountedLocalPath.Wrap(backup.PathToFile) && i.Status == LocalElementStatus.LocalFile);
            var upload = (AbstractTransferTask)feature.TasksFactory.CreateUploadDatabaseBackupTask(info.LocalPath, info, task.TargetRemotePath,
                new Mock<IUploadOverwriteDecisionProvider>().Object, feature, new RemoteFileDescription(false, false, false), new Mock<ITransferToken>().Object,
                "full.bak", task, backup, new Mock<ITransferGroup> { DefaultValue = DefaultValue.Mock }.Object);
            var record = new Mock<ICrashRecoveryInfoHandle>();
            upload.SuggestCreatingRecoveryInfo(Mock.Of<ICrashRecoveryManager>(m => m.Register(It.IsAny<ICrashRecoveryInfo>()) == record.Object));

            // As the upload queue runs it: the session sends it, then the queue ends it.
            upload.Start(new Mock<IRemoteActionSession>().Object);
            upload.OnQueueStatusChanged(QueueStatus.ComletedOrFailed);

            Assert.Equal(TransferStatus.Finished, upload.Status);
            Assert.False(File.Exists(backup.PathToFile));
            record.Verify(r => r.Remove());
        }

        /// <summary>
        /// A differential backup needs a full one: without it SQL Server refuses and the engine says
        /// MissingFullBackupException; after a full backup the next one is differential (only the
        /// changed extents), until the count of differential ones reaches the task's limit.
        /// </summary>
        [Fact]
        public void BackupIsDifferentialOnlyAfterFullOne()
        {
            IDatabaseBackupTask task = AddTask(Feature(true), package => { });
            task.ForceFullBackup = false;
            Assert.Throws<MissingFullBackupException>(() => Backup(task, new DateTime(2024, 5, 6, 1, 0, 0)));

            task.ForceFullBackup = true;
            BackupInformationData full = Backup(task, new DateTime(2024, 5, 6, 2, 0, 0));
            task.ForceFullBackup = false;
            using (var stream = new FileStream(_databaseFile, FileMode.Open))
                stream.WriteByte(1);
            BackupInformationData differential = Backup(task, new DateTime(2024, 5, 6, 3, 0, 0));
            task.IncrementalBackupsAmountSinceLastFull = task.MaxIncrementalBackupsAmount;
            BackupInformationData atLimit = Backup(task, new DateTime(2024, 5, 6, 4, 0, 0));

            Assert.Equal(DBBackupType.Full, full.Type);
            Assert.Equal(DBBackupType.Differential, differential.Type);
            Assert.True(new FileInfo(differential.PathToFile).Length < new FileInfo(full.PathToFile).Length / 2);
            Assert.Equal(DBBackupType.Full, atLimit.Type);
        }

        /// <summary>
        /// A run is allowed in an allowed hour once the shortest interval has passed since the
        /// earlier of the last start and finish; never in a refused hour.
        /// </summary>
        [Theory]
        [InlineData(10, null, null, true)]
        [InlineData(10, 8, 9, true)]
        [InlineData(10, 9, 12, false)]
        [InlineData(3, null, null, false)]
        public void ScheduleAllowsOrRefusesRun(int hour, int? lastStartHour, int? lastFinishHour, bool allowed)
        {
            var data = new DBBackupScheduleData(2) { MinimumIntervalBetweenBackups = TimeSpan.FromHours(1) };
            data.SetAllToValue(true);
            var day = new DateTime(2024, 5, 6);
            data[3, day.DayOfWeek] = false;
            Func<int?, DateTime?> at = h => h.HasValue ? day.AddHours(h.Value).AddMinutes(30) : (DateTime?)null;

            Assert.Equal(allowed, new DatabaseBackupSchedule(data).CanSynchronize(day.AddHours(hour), at(lastFinishHour), at(lastStartHour)));
        }

        /// <summary>
        /// The 90-minute servant's clean-up deletes the task's stale backup files and archives, and
        /// keeps the ones still to be uploaded and files that are not backups of the database.
        /// </summary>
        [Fact]
        public void ServantDeletesStaleBackupFilesAndKeepsPendingOnes()
        {
            SQLServerBackupFeature feature = Feature(true);
            IDatabaseBackupTask task = AddTask(feature, package => { });
            string folder = Directory.CreateDirectory(Path.Combine(_profile.TemporaryPath, task.TemporaryLocalPath)).FullName;
            var filter = new BackupFileNameFilter(Server, Database);
            string stale = filter.GetFileName(new DateTime(2024, 1, 1));
            string staleArchive = filter.GetArchiveFileName(new DateTime(2024, 1, 2));
            string pending = filter.GetFileName(new DateTime(2024, 1, 3));
            foreach (string name in new[] { stale, staleArchive, pending, "notes.txt", "SQLHOST_Other_20240101_000000.bak" })
                File.WriteAllText(Path.Combine(folder, name), name);

            typeof(DatabaseBackupChronServant).GetMethod("CleanUpStaleBackups", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(feature.BackgroundTask, new object[] { task, filter, new List<string> { pending } });

            string[] left = Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName);
            Array.Sort(left, StringComparer.Ordinal);
            Assert.Equal(new[] { "SQLHOST_Other_20240101_000000.bak", pending, "notes.txt" }, left);
        }

        /// <summary>
        /// When the log-on answer leaves the feature off, initializing it sets nothing up: a local
        /// change is skipped and adding a task fails without storing or sending anything.
        /// </summary>
        [Fact]
        public void DisabledFeatureAppliesNoChange()
        {
            SQLServerBackupFeature feature = Feature(false);

            Assert.False(feature.Enabled);
            Assert.Null(feature.BackupConfiguration);
            feature.UpdateServerBackupLocally(ServerBackupTask.CreateNewBackupTask(Server, AuthenticationType.WindowsNT, null, null, Target, 3, false, false, false, 5, null, 0));
            Assert.Throws<InvalidOperationException>(() => feature.AddNewDatabaseBackupTask(Database,
                new NewDBBackupParams(Server, 5, AuthenticationType.WindowsNT, null, null, Target, 0, 3, false, false), GuiProviderContext.Empty));

            _connector.Verify(c => c.CreateSingleActionSession(), Times.Never());
            using (var connection = new SQLiteConnection("Data Source=" + SynchDatabase))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "SELECT (SELECT COUNT(*) FROM DatabaseBackups) + (SELECT COUNT(*) FROM server_backup_tasks)";
                Assert.Equal(0L, command.ExecuteScalar());
            }
        }
    }
}
