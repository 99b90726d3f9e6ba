/*
 * Describes a backup task for a whole server. It has no database name and shares the connection
 * and target members with IDatabaseBackupTask. It adds an update schedule id, a filter id, a limit
 * on backups kept on the server and an AutoAddDBs flag.
 */
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace JalraNia.FunctionalSubsystems.DatabaseBackup
{
    public interface IDatabaseServerTask : IBackupTask
    {
        long BackupTaskId { get; }
        string Server { get; set; }
        AuthenticationType AuthenticationType { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        IBardVisualRemotePath TargetRemotePath { get; set; }
        long ScheduleId { get; set; }
        long UpdateScheduleId { get; set; }
        long UpdateFilterId { get; set; }
        long? CredentialsId { get; set; }
        uint MaxIncrementalBackupsAmount { get; set; }
        uint MaxBackupsOnServer { get; set; }
        bool AutoAddDBs { get; set; }
    }
}
