using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.RemoteCommunication;

namespace CymeVel.SQLServerDatabaseBackup.Remote
{
    /// <summary>
    /// Makes the upload tasks of backup files; each task joins the given transfer group.
    /// </summary>
    public interface IDatabaseBackupTransferTasksFactory
    {
        IDatabaseBackupUploadTransferTask CreateUploadDatabaseBackupTask(CymeVelLocalPath localPath, IFSInfo workingCopy, CymeVelVisualRemotePath remoteFolder,
            IUploadOverwriteDecisionProvider overwriteDecisionProvider, ISQLServerBackupFeature backupFeature, RemoteFileDescription remoteFileDescription,
            ITransferToken transferToken, string remoteHash, IDatabaseBackupTask dbBackupTask, BackupInformationData backupInformationData,
            ITransferGroup transferGroup);

        IDatabaseBackupUploadTransferTask CreateUploadDatabaseBackupTask(CymeVelLocalPath localPath, IFSInfo workingCopy, CymeVelVisualRemotePath remoteFolder,
            IUploadOverwriteDecisionProvider overwriteDecisionProvider, ISQLServerBackupFeature backupFeature, RemoteFileDescription remoteFileDescription,
            ITransferToken transferToken, string remoteHash, long dbBackupInfoIdOnServer, string dbBackupComment, DBBackupType dbBackupType,
            ITransferGroup transferGroup);
    }
}
