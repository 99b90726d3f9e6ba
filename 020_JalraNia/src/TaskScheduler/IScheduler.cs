/*
 * Scheduler built on ISchedulesStore. It lists, reads, persists and deletes schedules, assigns
 * them to synchronization roots and database tasks, returns defaults per ScheduleType and next run
 * times, and raises ScheduleChanged. RunTrigger receives the synchronization manager and SQL
 * Server backup feature as arguments rather than holding them.
 */
using System;
using JalraNia.TaskScheduler;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

namespace JalraNia.TaskScheduler
{
    /// <summary>
    /// Used by UI or IBardDrive to prepare, add, remove tasks, and update scheduling algorithms.
    /// </summary>
    public interface IScheduler : ISchedulesStore
    {
        void RunTrigger(long triggerId, ISynchronizationManager backgroundSynchronizationManager, ISQLServerBackupFeature sqlServerBackupFeature);

        IScheduleDescriptor[] GetSchedulesDescriptors();

        Schedule GetSchedule(long scheduleId);
        /// <summary>
        /// Deletion takes both the id and the name of the schedule.
        /// </summary>
        void Delete(long scheduleId, String scheduleName);
        void PersistWithoutRecoveryInfo(Schedule schedule);
        /// <summary>
        /// createCR defaults to true in all four assignment overloads, so a caller must pass false
        /// explicitly to change it.
        /// </summary>
        long SetScheduleForTaskWithMigration(ISynchronizationRoot syncRoot, long scheduleId, bool createCR = true);
        void SetScheduleForTask(ISynchronizationRoot syncRoot, long scheduleId, bool createCR = true);
        void SetScheduleForTask(IDatabaseBackupTask syncRoot, long scheduleId, bool createCR = true);
        void SetScheduleForTask(IDatabaseServerTask syncRoot, long scheduleId, bool createCR = true);
        /// <summary>
        /// Keyed by ScheduleType, where aliases such as File and LocalChanges share
        /// FileBackupDefault's value, so they give the same lookup.
        /// </summary>
        IScheduleDescriptor GetDefaultSchedule(ScheduleType sType);

        DateTime GetScheduleNextRuntime(long scheduleId);

        event EventHandler ScheduleChanged;
    }
}
