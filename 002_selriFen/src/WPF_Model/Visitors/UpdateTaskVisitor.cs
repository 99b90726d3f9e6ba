using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using ServiceClientCommon;

namespace selriFen.WPF_Model.Visitors
{
    /// <summary>
    /// Writes a task edited in the client back to the service: database tasks and server tasks
    /// through the SQL Server backup feature, file roots through the scheduler (their schedule is
    /// what the client edits).
    /// </summary>
    public class UpdateTaskVisitor : BackupTaskVisitor
    {
        public ISQLServerBackupFeature SQLServerBackupFeature { get; set; }

        public ISynchronizationDatabase SynchronizationDatabase { get; set; }

        public IServiceFacade ServiceFacade { get; set; }

        public bool Visit(IDatabaseBackupTask task)
        {
            IDatabaseServerTask serverTask = SQLServerBackupFeature.BackupConfiguration.GetServerTask(task.Server);
            uint maxBackups = serverTask != null ? serverTask.MaxBackupsOnServer : 0;
            SQLServerBackupFeature.UpdateDatabaseBackupTask(task, maxBackups);
            return true;
        }

        public bool Visit(ISynchronizationRoot task)
        {
            if (task.ScheduleID.HasValue)
            {
                ServiceFacade.ScheduleFacade.SetScheduleForTask(task, task.ScheduleID.Value);
            }
            return true;
        }

        public bool Visit(IDatabaseServerTask task)
        {
            SQLServerBackupFeature.BackupConfiguration.UpdateServerBackupTask(task);
            return true;
        }
    }
}
