using System;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.TaskScheduler;

namespace CymeVel.SQLServerDatabaseBackup.DatabaseBackup
{
    /// <summary>
    /// Makes one backup of a task's database into the task's temporary folder.
    /// </summary>
    public interface IDatabaseBackupPerformer
    {
        BackupInformationData DoBackup(IDatabaseBackupTask request, BackupFileNameFilter fileNameFilter, DateTime pickupTime, DBBackupOptions options);
    }
}
