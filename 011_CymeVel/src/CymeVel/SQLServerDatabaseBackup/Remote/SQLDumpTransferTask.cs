/*
 * Uploads a local SQL Server dump file to a remote folder as a database backup. The base upload
 * task decides whether the remote name is new or already taken and calls one of two factory hooks.
 * A new file becomes an add-database-backup action that carries the backup id, comment and type.
 * An existing file becomes a plain overwrite action. When the task leaves the queue, the local
 * dump is deleted in most cases and the task is removed from its transfer group.
 */
using System;
using System.IO;
using CymeVel.SQLServerDatabaseBackup.CrashRecovery.Infos;
using RalvoRix;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Upload;
using LorvaRex;
using LorvaRex.TransferTasks;
using Utils;

namespace CymeVel.SQLServerDatabaseBackup.Remote
{
    /// <summary>
    /// Only single files are supported; folder uploads are rejected. Overwrite is always accepted
    /// without consulting the user.
    /// </summary>
    class SQLDumpTransferTask : BaseUploadTransferTask, IDatabaseBackupUploadTransferTask
    {
        #region Fields

        /// <summary>
        /// Destinatario delle azioni che hanno a che fare con le 
        /// creazioni interne del mondo dei backup delle basi di dati
        /// </summary>
        private readonly IDBBackupRemoteActionsFactory _addDBBackupActionFactory;
        /// <summary>
        /// Destinatario per le operazioni di overwrite
        /// </summary>
        private readonly IActionsAbstractFactory _overwriteActionsFactory;
        /// <summary>
        /// L'oggetto nella feature (esistente <=> la feature utilizza, altrimenti no)
        /// </summary>
        private readonly SQLServerBackupFeature _sqlBackupFeature;
        /// <summary>
        /// Il commento utilizzato per questo backup
        /// </summary>
        private readonly string _backupComment;
        /// <summary>
        /// Il tipo di questo backup
        /// </summary>
        private readonly DBBackupType _backupType;
        /// <summary>
        /// Id del backup corrispondente
        /// </summary>
        private readonly long _backupInfoIDOnServer;
        /// <summary>
        /// Quando ha avuto luogo il salvataggio
        /// </summary>
        private readonly DateTime _backupTime;

        #endregion

        #region Properties

        public long BackupInfoIDOnServer
        {
            get { return _backupInfoIDOnServer; }
        }

        public string BackupComment
        {
            get { return _backupComment; }
        }

        public DBBackupType BackupType
        {
            get { return _backupType; }
        }

        public DateTime BackupDate
        {
            get { return _backupTime; }
        }

        #endregion

        /// <summary>
        /// Only the two action factories are checked for null; a null sqlBackupFeature is stored as
        /// is. The base receives a fixed false in place of a caller choice.
        /// </summary>
        public SQLDumpTransferTask(IFSInfo localElement, CymeVelVisualRemotePath remoteFolder, TransferAction transferAction,
           IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider, InternetConnectionChronServant retryManager,
           IUserQueriesFacade queriesManager, ISynchronizationDatabase synchronizationDatabase,
           IGuiDispatcher guiProvider, ISynchronizationDatabaseHandlesManager synchDbHandlesManager, ITransferToken token,
           EncryptionType encryptionType, bool compressPackages, IDBBackupRemoteActionsFactory addDBBackupActionFactory,
           IActionsAbstractFactory overwriteActionsFactory, SQLServerBackupFeature sqlBackupFeature, string remoteName,
           long backupInfoIDOnServer, string backupComment, DBBackupType type, ITransferGroup transferGroup, 
           IUploadTasksStatistics statistics, ILoggedUserContext context)
            : base(localElement, remoteFolder, remoteName, transferAction, uploadOverwriteDecisionProvider, retryManager,
           queriesManager, synchronizationDatabase, guiProvider, synchDbHandlesManager, token, encryptionType, compressPackages,
           false, transferGroup, statistics, context)
        {
            if (addDBBackupActionFactory == null)
            {
                throw new ArgumentNullException("addDBBackupActionFactory");
            }

            if (overwriteActionsFactory == null)
            {
                throw new ArgumentNullException("overwriteActionsFactory");
            }

            _addDBBackupActionFactory = addDBBackupActionFactory;
            _overwriteActionsFactory = overwriteActionsFactory;            
            _sqlBackupFeature = sqlBackupFeature;
            _backupInfoIDOnServer = backupInfoIDOnServer;
            _backupComment = backupComment;
            _backupType = type;
            // BackupDate is the local clock time when the task is built, not the time the dump
            // file was written.
            _backupTime = DateTime.Now;
        }

        /// <summary>
        /// The file's write time is stored in LastModificationTime before the stream is opened. The
        /// parent directory must already have a DatabaseId, since Value on a null one throws.
        /// </summary>
        protected override IUploadRemoteAction CreateAddNewElementUploadAction(IDirectory parentDir, IFSInfo info, bool isFolder)
        {
            if (isFolder)
            {
                throw new InvalidOperationException("Missing database backup file");
            }
            
            FileSystemInfo sourceInfo = new FileInfo(LocalPath.FullPath);
            LastModificationTime = File.GetLastWriteTime(sourceInfo.FullName);

            // The stream is not disposed here; ownership passes to the returned action.
            // FileMode.Open with no share argument requests exclusive access, so the open fails if
            // another process holds the dump.
            FileStream idataStream = File.Open(sourceInfo.FullName, FileMode.Open);

            // New backups always send the Archive attribute rather than the file's real
            // attributes. They also carry the backup id, comment and type so the server can link
            // the file to its backup record.
            return _addDBBackupActionFactory.CreateAddDatabaseBackupAction(parentDir.DatabaseId.Value, RemotePath.GetFileName(), Size,
                sourceInfo.LastWriteTime, (byte)Extensions.FileAttributesToSbyte(FileAttributes.Archive), Extensions.GetMimeType(sourceInfo.FullName), idataStream, EncryptionType,
                CompressPackages, _backupInfoIDOnServer, _backupComment, _backupType);
        }

        /// <summary>
        /// Unlike the add path, isFolder is not rejected but passed on. The real file attributes
        /// are sent, and none of the backup metadata is.
        /// </summary>
        protected override IUploadRemoteAction CreateOverwriteUploadAction(IFileSystemElement existingElement, IFSInfo info, bool isFolder)
        {
            FileSystemInfo source = new FileInfo(LocalPath.FullPath);
            FileStream idataStream = File.Open(source.FullName, FileMode.Open);

            LastModificationTime = File.GetLastWriteTime(source.FullName);
            
            return _overwriteActionsFactory.CreateOverwriteFileRemoteAction(existingElement.DatabaseId.Value, source.LastWriteTime,
                (byte)Extensions.FileAttributesToSbyte(source.Attributes), isFolder, Extensions.GetMimeType(source.FullName), idataStream, EncryptionType,
                CompressPackages);
        }

        public override ICrashRecoveryInfo CreateNewRecoveryInfo()
        {
            // The null argument and the group id are saved so an interrupted upload can be rebuilt
            // after a crash.
            return new DatabaseBackupUploadTransferTaskRecoveryInfo(this, null, _sqlBackupFeature, TransferGroup.TransferGroupId);
        }

        public override void OnRemovedFromQueue(bool ommited)
        {
            // Cleanup runs only when the task was not omitted and did not end on a locked-file
            // error. For example, after a normal completion the base handling runs and the dump is
            // deleted. After a FileLockedException both steps are skipped, so the local file
            // stays.
            if (ommited==false && !(LastException is JalraNia.RemoteCommunication.Exceptions.RSyncExceptions.FileLockedException))
            {
                base.OnRemovedFromQueue(ommited);
                try
                {
                    File.Delete(LocalPath.FullPath);
                }
                catch (IOException)
                {   
                    //ok file in use
                }
                
            }

            // Any end other than Completed or Failed, such as an omitted or cancelled task, is
            // logged as TransferOmitted for the local path.
            if (Status != TransferStatus.Completed && Status != TransferStatus.Failed)
            {
                TransferGroup.Log.Log(LogEventType.Information, LocalPath, TransferEventIds.TransferOmitted, 0);
            }
            // This runs on every path, including omitted tasks, so the group never keeps a removed
            // task.
            TransferGroup.DeleteTransferTask(Id);
        }

        protected override bool UserOverwriteDecision()
        {
            // Returns yes for every call, so an existing remote file with the same name is always
            // overwritten.
            return true;
        }
    }
}
