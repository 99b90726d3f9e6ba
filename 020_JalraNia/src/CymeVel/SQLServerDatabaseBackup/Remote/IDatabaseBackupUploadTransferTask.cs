/*
 * Exposes the details of a database backup that is uploaded as a transfer task: comment, type,
 * date and the backup's ID on the server.
 */
using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.DatabaseBackup;

namespace CymeVel.SQLServerDatabaseBackup.Remote
{
    public interface IDatabaseBackupUploadTransferTask : ITransferTask, IUploadTransferTask
    {
        string BackupComment { get; }
        DBBackupType BackupType { get; }
        DateTime BackupDate { get; }
        long BackupInfoIDOnServer { get; }
    }
}
