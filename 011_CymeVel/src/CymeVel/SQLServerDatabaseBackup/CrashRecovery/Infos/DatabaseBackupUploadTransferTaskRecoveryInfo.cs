using System;
using CymeVel.SQLServerDatabaseBackup.Remote;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.RemoteCommunication;
using JalraNia.TaskScheduler;
using LorvaRex.TransferTasksResore;
using Utils;

namespace CymeVel.SQLServerDatabaseBackup.CrashRecovery.Infos
{
    /// <summary>
    /// An upload of a backup file that a crash cut off. It keeps what the server needs to tie the
    /// file to its backup (the backup's id on the server, the comment, the type) and the transfer
    /// group; after loading, DatabaseBackupTasksRecoveryFactory gives it the services and the upload
    /// is queued again in that group.
    /// </summary>
    [Serializable]
    [CrashRecoveryCycle(RecoveryCycleTypes = CrashRecoveryCycleType.BackgroundRecovery)]
    public class DatabaseBackupUploadTransferTaskRecoveryInfo : BaseUploadTransferTaskRecoveryInfo
    {
        private readonly long _backupInfoIdOnServer;
        private readonly string _backupComment;
        private readonly DBBackupType _backupType;
        private readonly DBBackupOptions _options;
        private readonly Guid _transferGroupId;

        [NonSerialized]
        private SQLServerBackupFeature _backupFeature;
        [NonSerialized]
        private ISourceAccessManager _sourceAccessManager;
        [NonSerialized]
        private IDatabaseBackupTransferTasksFactory _tasksFactory;
        [NonSerialized]
        private DatabaseBackupChronServant _backgroundBackupTask;
        [NonSerialized]
        private IUploadTasksStatistics _statistics;

        public DatabaseBackupUploadTransferTaskRecoveryInfo(IDatabaseBackupUploadTransferTask task, DBBackupOptions options, SQLServerBackupFeature backupFeature, Guid transferGroupId)
            : base(task)
        {
            _backupInfoIdOnServer = task.BackupInfoIDOnServer;
            _backupComment = task.BackupComment;
            _backupType = task.BackupType;
            _options = options;
            _transferGroupId = transferGroupId;
            _backupFeature = backupFeature;
        }

        public void InitializeInfo(ISourceAccessManager sourceAccessManager, IDatabaseBackupTransferTasksFactory tasksFactory, ITransferTasksManager tasksManager,
            IUploadOverwriteDecisionProvider decisionProvider, ITransferToken uploadToken, DatabaseBackupChronServant backgroundBackupTask,
            SQLServerBackupFeature backupFeature, IUploadTasksStatistics statistics)
        {
            InitializeTask(tasksManager, decisionProvider, uploadToken);
            _sourceAccessManager = sourceAccessManager;
            _tasksFactory = tasksFactory;
            _backgroundBackupTask = backgroundBackupTask;
            _backupFeature = backupFeature;
            _statistics = statistics;
        }

        /// <summary>
        /// Queues the upload again in its transfer group. A backup file that is gone can't be
        /// sent: the info is dropped (the next backup makes a new file).
        /// </summary>
        protected override bool RecoverInternal(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            if (_tasksFactory == null || TasksManager == null || DecisionProvider == null || Token == null)
                throw new InvalidOperationException("The recovery info was not initialized by its factory.");

            ISourceConnection connection = _sourceAccessManager.CreateConnection(LocalPath);
            if (!connection.Exists(LocalPath))
            {
                Logger.WriteText("The backup file {0} is gone; its upload is not resumed", LocalPath.FullPath);
                return true;
            }

            ITransferGroup transferGroup = _statistics.CreateDbTransferGroup(_transferGroupId, _backupInfoIdOnServer, connection, GuiContext);
            IDatabaseBackupUploadTransferTask task = _tasksFactory.CreateUploadDatabaseBackupTask(LocalPath, connection.GetInfo(LocalPath), RemotePath.GetParent(),
                DecisionProvider, _backupFeature, new RemoteFileDescription(EncryptionType, CompressPackages, Index), Token, RemotePath.GetFileName(),
                _backupInfoIdOnServer, _backupComment, _backupType, transferGroup);
            if (_backgroundBackupTask != null)
                _backgroundBackupTask.AddDataAboutScheduledTransfer(task);
            TasksManager.AddToQueue(task);
            return true;
        }
    }
}
