/*
 * Runs an immediate synchronization for a backup task, with the overload chosen by the task's
 * interface type. Both feature properties are assigned from outside and must be set before the
 * Visit that uses them runs. Each overload returns true.
 */
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

namespace selriFen.MODEL.Visitors
{
    public class BackupNowTaskVisitor : BackupTaskVisitor
    {
        public ISQLServerBackupFeature SqlBackupFeature { get; set; }

        public ISynchronizationManager BackgroudSynchronization { get; set; }

        public bool Visit(IDatabaseBackupTask task)
        {
            // Synchronizes the task's server and database at once on the current WPF context.
            SqlBackupFeature.SynchronizeNow(task.Server, task.DatabaseName, null, WpfGuiProvider.CurrentContext);
            return true;
        }

        public bool Visit(IDatabaseServerTask task)
        {
            // Server-level tasks trigger no synchronization here but still report true.
            return true;
        }

        public bool Visit(ISynchronizationRoot task)
        {
            // Synchronizes the root's local path through the background manager.
            BackgroudSynchronization.SynchronizeNow(WpfGuiProvider.CurrentContext, task.LocalPath);
            return true;
        }
    }
}
