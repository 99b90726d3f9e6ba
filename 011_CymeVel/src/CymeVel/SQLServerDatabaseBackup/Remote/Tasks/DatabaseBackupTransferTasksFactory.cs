/*
 * Creates upload transfer tasks that send database backup files to the server and manages their
 * membership in a transfer group. The constructor collects the shared collaborators. Each call
 * builds a SQLDumpTransferTask from those collaborators plus the per-call file, path, encryption
 * and backup details. The task is registered in the given group, and a handler removes it from the
 * group once it completes or is canceled. The first overload unpacks the backup task and backup
 * data and delegates to the second.
 */
using System;
using CymeVel.SQLServerDatabaseBackup.Remote.Tasks.Upload;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication.Actions;
using LorvaRex;
using LorvaRex.RSync.RemoteActions.Upload;
using Utils;

namespace CymeVel.SQLServerDatabaseBackup.Remote.Tasks
{
    /// <summary>
    /// Transfer tasks factory for database backup feature.
    /// </summary>
    internal class DatabaseBackupTransferTasksFactory : IDatabaseBackupTransferTasksFactory
    {
        /// <summary>
        /// These collaborators are the same for every task created. They are passed unchanged into
        /// each SQLDumpTransferTask.
        /// </summary>
        private readonly InternetConnectionChronServant _retryManager;
        private readonly IUserQueriesFacade _userQueriesFacade;
        private readonly ISynchronizationDatabase _synchronizationDatabase;

        /// <summary>
        /// Supplies the backup-specific remote actions the upload task needs, such as the upload
        /// action carrying the backup id and type.
        /// </summary>
        private readonly IDBBackupRemoteActionsFactory _backupActionsFactory;
        private readonly IActionsAbstractFactory _overwriteActionsFactory;
        private readonly ISynchronizationDatabaseHandlesManager _synchronizationHandlesManager;
        private readonly IGuiDispatcher _guiProvider;
        /// <summary>
        /// This instance is the one handed to tasks. The backupFeature argument of the create
        /// methods is not passed on.
        /// </summary>
        private readonly SQLServerBackupFeature _backupFeature;
        private readonly IUploadTasksStatistics _statistics;

        private readonly ILoggedUserContext _userContext;
        /// <summary>
        /// Instance of <see cref="DatabaseBackupTransferTasksFactory"/>.
        /// </summary>
        /// <param name="retryManager">
        /// Retry manager.
        /// </param>
        /// <param name="userQueriesFacade">
        /// User queries facade.
        /// </param>
        /// <param name="synchronizationDatabase">
        /// Synchronization database.
        /// </param>
        /// <param name="backupActionsFactory">
        /// Database backup actions abstract factory.
        /// </param>
        /// <param name="overwriteActionsFactory">
        /// Overwrite actions abstract factory.
        /// </param>
        /// <param name="synchronizationHandlesManager">
        /// Synchronization handles manager.
        /// </param>
        /// <param name="guiProvider">
        /// GUI provider.
        /// </param>
        /// <param name="backupFeature">
        /// Backup feature.
        /// </param>
        /// <param name="statistics">
        /// Tasks statistics, used here for broadcasting upload tasks statistics
        /// </param>
        public DatabaseBackupTransferTasksFactory(InternetConnectionChronServant retryManager,
            IUserQueriesFacade userQueriesFacade,
            ISynchronizationDatabase synchronizationDatabase,
            IDBBackupRemoteActionsFactory backupActionsFactory,
            IActionsAbstractFactory overwriteActionsFactory,
            ISynchronizationDatabaseHandlesManager synchronizationHandlesManager,
            IGuiDispatcher guiProvider,
            SQLServerBackupFeature backupFeature,
            IUploadTasksStatistics statistics,
            ILoggedUserContext userContext
            )
        {
            // Every check runs before any field is assigned, so a failing call leaves no partly
            // built factory.
            if (retryManager == null)
                throw new ArgumentNullException("retryManager");

            if (userQueriesFacade == null)
                throw new ArgumentNullException("userQueriesFacade");

            if (synchronizationDatabase == null)
                throw new ArgumentNullException("synchronizationDatabase");

            if (backupActionsFactory == null)
                throw new ArgumentNullException("actionsFactory");

            if (synchronizationHandlesManager == null)
                throw new ArgumentNullException("synchronizationHandlesManager");

            if (guiProvider == null)
                throw new ArgumentNullException("guiProvider");

            _retryManager = retryManager;
            _userQueriesFacade = userQueriesFacade;
            _synchronizationDatabase = synchronizationDatabase;

            _backupActionsFactory = backupActionsFactory;
            _overwriteActionsFactory = overwriteActionsFactory;
            _synchronizationHandlesManager = synchronizationHandlesManager;
            _guiProvider = guiProvider;
            _backupFeature = backupFeature;
            _statistics = statistics;

            _userContext = userContext;
        }

        /// <inheritdoc/>
        public IDatabaseBackupUploadTransferTask CreateUploadDatabaseBackupTask(CymeVelLocalPath localPath,
            IFSInfo localElement, CymeVelVisualRemotePath targetRemotePathBase,
            IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider,
            ISQLServerBackupFeature backupFeature, EncryptionType encryptionType,
            bool compressPackages, ITransferToken token, string fileNameOnServer,
            IDatabaseBackupTask backupTask, BackupInformationData backupData,
            ITransferGroup transferGroup)
        {
            // BackupInfoIdOnServer must already hold a value, since .Value throws
            // InvalidOperationException when it is null. A null backupTask or backupData throws on
            // access. The comment and the full or differential type come from the
            // BackupInformationData returned by the backup run.
            return CreateUploadDatabaseBackupTask(localPath, localElement, targetRemotePathBase,
                uploadOverwriteDecisionProvider, backupFeature, encryptionType, compressPackages,
                token, fileNameOnServer, backupTask.BackupInfoIdOnServer.Value, backupData.BackupComment, backupData.Type,
                transferGroup);
        }

        /// <inheritdoc/>
        public IDatabaseBackupUploadTransferTask CreateUploadDatabaseBackupTask(CymeVelLocalPath localPath,
            IFSInfo localElement, CymeVelVisualRemotePath targetRemotePathBase,
            IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider,
            ISQLServerBackupFeature backupFeature, EncryptionType encryptionType,
            bool compressPackages, ITransferToken token, string fileNameOnServer,
            long backupInfoIdOnServer, string backupComment, DBBackupType backupType,
            ITransferGroup transferGroup)
        {
            // The direction is fixed to Upload. The backup id, comment and type travel with the
            // task, so the server can file the upload under the right database backup.
            IDatabaseBackupUploadTransferTask taskCreated = new SQLDumpTransferTask(localElement,
                targetRemotePathBase, TransferAction.Upload, uploadOverwriteDecisionProvider, _retryManager, _userQueriesFacade,
                _synchronizationDatabase, _guiProvider, _synchronizationHandlesManager,
                token, encryptionType, compressPackages, _backupActionsFactory, _overwriteActionsFactory, _backupFeature,
                fileNameOnServer, backupInfoIdOnServer, backupComment, backupType, transferGroup, _statistics,
                _userContext
                );

            // The task joins the group before the cleanup handler is attached. The group therefore
            // holds it for its whole active life.
            transferGroup.AddTransferTask(taskCreated);

            // remove task after finish

            taskCreated.Updated += (sender, args) =>
            {
                // Only Completed and Canceled end the task's membership. Any other status,
                // including intermediate progress updates, leaves it in the group.
                if (args.Task.Status != TransferStatus.Completed
                    && args.Task.Status != TransferStatus.Canceled)
                    return;

                // Removal is by the task's id, using the group and task captured when the task was
                // created.
                transferGroup.DeleteTransferTask(taskCreated.Id);
            };

            // The caller receives the same instance the group holds, so it can watch or control
            // the upload directly.
            return taskCreated;
        }
    }
}
