using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using IBardHighLevel.RecoveryInfo;
using JalraNia.CrashRecovery;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;
using JalraNia.TaskScheduler;
using RalvoRix.Paths;
using Utils;

namespace IBardHighLevel.Actions
{
    /// <summary>
    /// The user's backup tasks: a file backup task (or two-way synchronization) is a remote
    /// folder, a root in the synchronization database, a root on the server bound to a schedule,
    /// and a root of the synchronization engine, added in that order under a recovery info; a
    /// database backup task is the SQL Server feature's. Removing undoes the same steps.
    /// </summary>
    public class TaskManagementFacade : MarshalByRefObject, ITaskManagementFacade
    {
        private readonly ISQLServerBackupFeature _sqlServerBackup;
        private readonly IUserQueriesFacade _userQueriesFacade;
        private readonly IUserActionsFacade _userActionsFacade;
        private readonly IRemoteDataProvider _webServices;
        private readonly IScheduler _scheduleFacade;
        private readonly IGuiDispatcher _guiDispatcher;
        private readonly ISynchronizationDatabase _synchronizationDatabase;
        private readonly ICrashRecoveryManager _crashRecoveryManager;
        private readonly ISynchronizationDatabaseHandlesManager _handlesManager;
        private readonly IRSyncConnector _rsyncConnector;
        private readonly IActionsAbstractFactory _actionsFactory;
        private readonly ISynchronizationManager _synchronizationManager;
        private readonly ISourceAccessManager _accessManager;
        private readonly ICredentialsStore _credentialsStore;
        private readonly ILoggedUserContext _loggedUserContext;
        private int _operationsInProgress;

        public TaskManagementFacade(ISQLServerBackupFeature sqlServerBackup, IUserQueriesFacade userQueriesFacade, IUserActionsFacade userActionsFacade,
                                    IRemoteDataProvider webServices, IScheduler scheduleFacade, IGuiDispatcher guiDispatcher,
                                    ISynchronizationDatabase synchronizationDatabase, ICrashRecoveryManager crashRecoveryManager,
                                    ISynchronizationDatabaseHandlesManager synchronizationDatabaseHandlesManager, IRSyncConnector rsyncConnector,
                                    IActionsAbstractFactory actionsFactory, ISynchronizationManager synchronizationManager,
                                    ISourceAccessManager accessManager, ICredentialsStore credentialsStore, ILoggedUserContext loggedUserContext)
        {
            _sqlServerBackup = sqlServerBackup;
            _userQueriesFacade = userQueriesFacade;
            _userActionsFacade = userActionsFacade;
            _webServices = webServices;
            _scheduleFacade = scheduleFacade;
            _guiDispatcher = guiDispatcher;
            _synchronizationDatabase = synchronizationDatabase;
            _crashRecoveryManager = crashRecoveryManager;
            _handlesManager = synchronizationDatabaseHandlesManager;
            _rsyncConnector = rsyncConnector;
            _actionsFactory = actionsFactory;
            _synchronizationManager = synchronizationManager;
            _accessManager = accessManager;
            _credentialsStore = credentialsStore;
            _loggedUserContext = loggedUserContext;
        }

        public event EventHandler<TasksInProgressChangedEventArgs> TasksInProgressChanged;

        public IBardLocalPath DefaultTwoWayLocalPath
        {
            get { return IBardLocalPath.Wrap(_loggedUserContext.ProfileSyncPath); }
        }

        /// <summary>
        /// The two-way synchronization of the default local folder with the same-named folder of
        /// the user's remote home, when the folder is not synchronized yet.
        /// </summary>
        public void AddDefaultBackupTaskIfNecessary()
        {
            if (_loggedUserContext.HomeRemoteDir == null)
            {
                return;
            }
            IBardLocalPath localPath = DefaultTwoWayLocalPath;
            ISynchronizationRoot root;
            if (_synchronizationDatabase.TryToGetRootNode(localPath, out root))
            {
                return;
            }
            Directory.CreateDirectory(localPath.FullPath);
            var parameters = new NewFilesBackupParams(EncryptionType.None, false, false, null, _synchronizationDatabase.GetDefaultFilter().Id, false);
            IBardVisualRemotePath home = IBardVisualRemotePath.Wrap(_loggedUserContext.HomeRemoteDir);
            IBardVisualRemotePath remotePath = home.Combine(localPath.GetFileName());
            if (_userQueriesFacade.IsExists(remotePath))
            {
                using (IFileSystemHandle handle = _userQueriesFacade.ObtainFileSystemHandle(remotePath))
                {
                    AddFilesTwoWaySynchronizationTasks(handle, parameters, GuiProviderContext.InteractiveGui, true, localPath);
                }
            }
            else
            {
                using (IFileSystemHandle handle = _userQueriesFacade.ObtainFileSystemHandle(home))
                {
                    AddFilesTwoWaySynchronizationTasks(handle, parameters, GuiProviderContext.InteractiveGui, false, localPath);
                }
            }
        }

        public void AddDatabasesBackupTasks(List<string> databaseName, NewDBBackupParams parameters, GuiProviderContext guiCtx)
        {
            foreach (string name in databaseName)
            {
                _sqlServerBackup.AddNewDatabaseBackupTask(name, parameters, guiCtx);
            }
        }

        public void AddDatabasesBackupTasksWithGUI(DBBackupData data, GuiProviderContext guiCtx)
        {
            _guiDispatcher.GetGui(guiCtx).ShowDatabaseBackupWizardWindow(data);
        }

        public void AddFilesBackupTasks(IFileSystemHandle targetPath, NewFilesBackupParams parameters, GuiProviderContext guiCtx, params IBardLocalPath[] localPaths)
        {
            AddFilesBackupTasks(targetPath, parameters, null, guiCtx, localPaths);
        }

        public void AddNetworkLocationBackupTask(IFileSystemHandle targetPath, IBardLocalPath localPath, NewNetworkLocationBackupParams paramteters, GuiProviderContext guiCtx)
        {
            int? credentialsId = null;
            if (paramteters.UseCredentials)
            {
                credentialsId = _credentialsStore.SaveCredential(new OrdinaryCredentials(paramteters.UserName, paramteters.Password));
            }
            AddFilesBackupTasks(targetPath, paramteters, credentialsId, guiCtx, localPath);
        }

        private void AddFilesBackupTasks(IFileSystemHandle targetPath, NewFilesBackupParams parameters, int? credentialsId, GuiProviderContext guiCtx,
                                         params IBardLocalPath[] localPaths)
        {
            long scheduleId = parameters.ScheduleId ?? _scheduleFacade.GetDefaultSchedule(ScheduleType.FileBackupDefault).ProfileId;
            string scheduleName = _synchronizationDatabase.GetScheduleName(scheduleId);
            using (new OperationCounter(this))
            {
                foreach (IBardLocalPath localPath in localPaths)
                {
                    ISynchronizationRoot root;
                    if (_synchronizationDatabase.TryToGetRootNode(localPath, out root))
                    {
                        continue;
                    }
                    IFileSystemElement element = GetOrCreateFolder(targetPath, FolderName(localPath), parameters.EncryptionType);
                    IBardVisualRemotePath remotePath = targetPath.GetRemotePath().Combine(element.Name);
                    ICrashRecoveryInfoHandle handle = _crashRecoveryManager.Register(new BackupToIBardRecoveryInfo(localPath, remotePath, scheduleName), false);
                    CreateRoot(localPath, remotePath, element, parameters, scheduleId, credentialsId, false);
                    RemoteActionRunner.Perform(_rsyncConnector,
                                               _actionsFactory.CreateAddSynchronizationRootAction(element.DatabaseId.GetValueOrDefault(), _rsyncConnector.Sid, scheduleName));
                    _synchronizationManager.AddSynchronizationRoot(localPath, parameters.UserNewRoot, SynchronizationType.OneWay);
                    handle.Remove();
                }
            }
        }

        /// <summary>
        /// Two-way synchronization of each local folder: with synchrnizeContent, targetParent is the
        /// remote folder itself (it exists and is attached); otherwise a folder named as the local
        /// one is made under targetParent.
        /// </summary>
        public void AddFilesTwoWaySynchronizationTasks(IFileSystemHandle targetParent, NewFilesBackupParams parameters, GuiProviderContext guiCtx,
                                                       bool synchrnizeContent, params IBardLocalPath[] localPaths)
        {
            long scheduleId = parameters.ScheduleId ?? _scheduleFacade.GetDefaultSchedule(ScheduleType.FileBackupDefault).ProfileId;
            using (new OperationCounter(this))
            {
                foreach (IBardLocalPath localPath in localPaths)
                {
                    ISynchronizationRoot root;
                    if (_synchronizationDatabase.TryToGetRootNode(localPath, out root))
                    {
                        continue;
                    }
                    IFileSystemElement element;
                    IBardVisualRemotePath remotePath;
                    if (synchrnizeContent)
                    {
                        element = targetParent.GetElement(RefreshPriority.High);
                        remotePath = targetParent.GetRemotePath();
                    }
                    else
                    {
                        element = GetOrCreateFolder(targetParent, FolderName(localPath), parameters.EncryptionType);
                        remotePath = targetParent.GetRemotePath().Combine(element.Name);
                    }
                    ICrashRecoveryInfoHandle handle = _crashRecoveryManager.Register(new TwoWaySynchronizationRecoveryInfo(localPath, remotePath, synchrnizeContent), false);
                    Directory.CreateDirectory(localPath.FullPath);
                    CreateRoot(localPath, remotePath, element, parameters, scheduleId, null, true);
                    long id = element.DatabaseId.GetValueOrDefault();
                    RemoteActionRunner.Perform(_rsyncConnector,
                                               synchrnizeContent ? _actionsFactory.AttachTwoWaySynchronizationRootAction(id)
                                                                 : _actionsFactory.CreateAddTwoWaySynchronizationRootAction(id));
                    _synchronizationManager.AddSynchronizationRoot(localPath, true, SynchronizationType.TwoWay);
                    handle.Remove();
                }
            }
        }

        public void RemoveBackupTasks(List<IBackupTask> tasks, GuiProviderContext guiCtx)
        {
            using (new OperationCounter(this))
            {
                foreach (IBackupTask task in tasks)
                {
                    var root = task as ISynchronizationRoot;
                    if (root != null)
                    {
                        DisableBackup(root.TargetRemotePath, guiCtx);
                        continue;
                    }
                    var databaseTask = task as IDatabaseBackupTask;
                    if (databaseTask != null)
                    {
                        _sqlServerBackup.RemoveDatabaseBackupTask(databaseTask);
                    }
                }
            }
        }

        /// <summary>
        /// Stops the backup of a root: the engine drops it, the server forgets the root, and the
        /// database drops it with its subtree (the remote files stay).
        /// </summary>
        public void DisableBackup(IBardVisualRemotePath remotePath, GuiProviderContext guiCtx)
        {
            ISynchronizationRoot root;
            if (!_synchronizationDatabase.TryToGetRootNode(remotePath, out root))
            {
                return;
            }
            ICrashRecoveryInfoHandle handle = _crashRecoveryManager.Register(new DisableBackupRecoveryInfo(remotePath), false);
            using (ISynchronizationDatabaseSubtreeHandle subtree = _handlesManager.AcquireSubtreeOperationLock(remotePath))
            {
                _synchronizationManager.RemoveSynchronizationRoot(root.LocalPath);
                if (root.DatabaseID.HasValue)
                {
                    RemoteActionRunner.Perform(_rsyncConnector, _actionsFactory.CreateRemoveSynchronizationRootAction(root.DatabaseID.Value, _rsyncConnector.Sid));
                }
                subtree.DeleteIfExists();
            }
            if (root.CredentialsId.HasValue)
            {
                _credentialsStore.DeleteCredentials(root.CredentialsId.Value);
            }
            handle.Remove();
        }

        public void UpdateTaskCredentials(ISynchronizationRoot synchronizationRoot, Credentials credentials)
        {
            if (synchronizationRoot.CredentialsId.HasValue)
            {
                _credentialsStore.SaveCredential(credentials, synchronizationRoot.CredentialsId.Value);
                return;
            }
            int id = _credentialsStore.SaveCredential(credentials);
            _synchronizationDatabase.UpdateCredentialsId(synchronizationRoot, id, null);
            synchronizationRoot.CredentialsId = id;
        }

        private void CreateRoot(IBardLocalPath localPath, IBardVisualRemotePath remotePath, IFileSystemElement element, NewFilesBackupParams parameters,
                                long scheduleId, int? credentialsId, bool twoWay)
        {
            IFSInfo info;
            using (ISourceConnection connection = _accessManager.CreateConnection(localPath))
            {
                info = connection.GetInfo(localPath);
            }
            using (ISynchronizationDatabaseSubtreeHandle subtree = _handlesManager.AcquireSubtreeOperationLock(remotePath))
            {
                subtree.Create(localPath, info, new RemoteFileDescription(parameters.EncryptionType, parameters.CompressPackages, false),
                               parameters.ForceVSS, element.DatabaseId, scheduleId, credentialsId, twoWay);
            }
            if (parameters.FilterId.HasValue)
            {
                _synchronizationDatabase.SetFilter(_synchronizationDatabase.GetRootNode(localPath), parameters.FilterId.Value);
            }
        }

        private IFileSystemElement GetOrCreateFolder(IFileSystemHandle parent, string name, EncryptionType encryptionType)
        {
            IFileSystemElement element = parent.GetChildIfExists(name);
            if (element == null)
            {
                _userActionsFacade.CreateFolder(parent, name, encryptionType);
                parent.Refresh(RefreshPriority.High);
                element = parent.GetChildIfExists(name);
            }
            if (element == null)
            {
                throw new IOException("The remote folder was not created: " + parent.GetRemotePath().Combine(name));
            }
            return element;
        }

        /// <summary>
        /// The name of a backed-up folder on the server: its own name, or the drive letter of a
        /// drive's root.
        /// </summary>
        private static string FolderName(IBardLocalPath localPath)
        {
            string name = localPath.GetFileName();
            return string.IsNullOrEmpty(name) ? localPath.FullPath.TrimEnd('\\', '/', ':') : name;
        }

        private void OnTasksInProgressChanged(int count)
        {
            EventHandler<TasksInProgressChangedEventArgs> handler = TasksInProgressChanged;
            if (handler != null)
            {
                handler(this, new TasksInProgressChangedEventArgs(count));
            }
        }

        private sealed class OperationCounter : IDisposable
        {
            private readonly TaskManagementFacade _owner;

            public OperationCounter(TaskManagementFacade owner)
            {
                _owner = owner;
                _owner.OnTasksInProgressChanged(Interlocked.Increment(ref _owner._operationsInProgress));
            }

            public void Dispose()
            {
                _owner.OnTasksInProgressChanged(Interlocked.Decrement(ref _owner._operationsInProgress));
            }
        }
    }
}
