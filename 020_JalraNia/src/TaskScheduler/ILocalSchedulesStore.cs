/*
 * Extends the basic store with lookup and removal of triggers and schedules by id, descriptor
 * listing and cleanup. It also attaches a schedule id to a synchronization root, a database backup
 * task or a database server task. Beyond that it offers migration, logging of Windows tasks to the
 * log, and a schedule's next run time.
 */
using System;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.DatabaseBackup;

namespace JalraNia.TaskScheduler
{
    /// <summary>
    /// Schedule store used by BackgroundSynchronizationManager.
    /// </summary>
    public interface ILocalSchedulesStore : ISchedulesStore
    {
        Trigger GetTrigger(long triggerId);
        IScheduleDescriptor[] GetSchedulesDescriptors();
        Schedule GetSchedule(long scheduleId);
        void Delete(Schedule schedule);
        void Cleanup();
        void DeleteById(long id);
        void SetScheduleForTask(ISynchronizationRoot syncRoot, long scheduleId);
        void SetScheduleForTask(IDatabaseBackupTask syncRoot, long scheduleId);
        void SetScheduleForTask(IDatabaseServerTask syncRoot, long scheduleId);

        void Migrate();
        void ListWindowsTaskToLog();
        DateTime GetNextRunTime(long scheduleId);
    }
}
