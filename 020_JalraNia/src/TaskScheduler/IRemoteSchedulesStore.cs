/*
 * Schedule store keyed by schedule name rather than id: it deletes by name and attaches named
 * schedules to synchronization roots or backup tasks. One variant returns a long after migration.
 */
using System;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.DatabaseBackup;

namespace JalraNia.TaskScheduler
{
    public interface IRemoteSchedulesStore : ISchedulesStore
    {
        void Delete(String scheduleName );
        long SetScheduleForTaskWithMigration(ISynchronizationRoot syncRoot, String scheduleName);
        void SetScheduleForTask(ISynchronizationRoot syncRoot, String scheduleName);
        void SetScheduleForTask(IDatabaseBackupTask syncRoot, String scheduleName);
    }

}
