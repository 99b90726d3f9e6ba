/*
 * Handles the three task kinds separately, with one Visit overload each, and each returns a bool,
 * as IBackupTask.Accept does.
 */
using JalraNia.FunctionalSubsystems.DatabaseBackup;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    public interface BackupTaskVisitor
    {
        bool Visit(IDatabaseBackupTask task);
        bool Visit(ISynchronizationRoot task);
        bool Visit(IDatabaseServerTask task);
    }
}
