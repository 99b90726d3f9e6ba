using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.TaskScheduler;

namespace selriFen.MODEL.Visitors
{
    /// <summary>
    /// Hands the schedule chosen for a task to the service's scheduler. A file root without a
    /// schedule is left as it is.
    /// </summary>
    public class UpdateScheduleTaskVisitor : BackupTaskVisitor
    {
        public IScheduler Scheduler { get; set; }

        public bool Visit(IDatabaseBackupTask task)
        {
            Scheduler.SetScheduleForTask(task, task.ScheduleId);
            return true;
        }

        public bool Visit(ISynchronizationRoot task)
        {
            if (task.ScheduleID.HasValue)
            {
                Scheduler.SetScheduleForTask(task, task.ScheduleID.Value);
            }
            return true;
        }

        public bool Visit(IDatabaseServerTask task)
        {
            Scheduler.SetScheduleForTask(task, task.ScheduleId);
            return true;
        }
    }
}
