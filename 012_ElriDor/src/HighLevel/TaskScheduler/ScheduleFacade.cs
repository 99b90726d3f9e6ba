using System;
using System.Collections.Generic;
using System.Linq;
using IBardHighLevel.RecoveryInfo;
using JalraNia.CrashRecovery;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.TaskScheduler;
using Utils;

namespace IBardHighLevel.TaskScheduler
{
    /// <summary>
    /// The schedules of the logged user over the local store (database and system tasks) and the
    /// remote one (the server). A change of both stores is guarded by a recovery info, so an
    /// interrupted change is completed by crash recovery. A due trigger (the client's
    /// "--triggerId") synchronizes every file backup task and backs up every database of its
    /// schedule.
    /// </summary>
    public class ScheduleFacade : MarshalByRefObject, IScheduler
    {
        private readonly ISynchronizationDatabase _database;
        private readonly WindowsTasksPersistance _localStore;
        private readonly RsyncSchedulesPersistance _remoteStore;
        private readonly ICrashRecoveryManager _crashRecoveryManager;
        private readonly ISQLServerBackupFeature _sqlServerBackup;

        public ScheduleFacade(ISynchronizationDatabase database, WindowsTasksPersistance localStore, RsyncSchedulesPersistance remoteStore,
                              ICrashRecoveryManager crashRecoveryManager, ISQLServerBackupFeature sqlServerBackup)
        {
            _database = database;
            _localStore = localStore;
            _remoteStore = remoteStore;
            _crashRecoveryManager = crashRecoveryManager;
            _sqlServerBackup = sqlServerBackup;
        }

        public event EventHandler ScheduleChanged;

        public void Persist(Schedule schedule)
        {
            ICrashRecoveryInfoHandle handle = _crashRecoveryManager.Register(new SchedulePersistCrashRecoveryInfo(schedule));
            PersistWithoutRecoveryInfo(schedule);
            handle.Remove();
        }

        public void PersistWithoutRecoveryInfo(Schedule schedule)
        {
            _localStore.Persist(schedule);
            _remoteStore.Persist(schedule);
            OnScheduleChanged();
        }

        public void RunTrigger(long triggerId, ISynchronizationManager backgroundSynchronizationManager, ISQLServerBackupFeature sqlServerBackupFeature)
        {
            long scheduleId = _database.GetScheduleIdByTriggerId(triggerId);
            Trigger trigger = _localStore.GetTrigger(triggerId);
            Logger.WriteText("Trigger {0} of schedule {1} raised", triggerId, scheduleId);
            foreach (ISynchronizationRoot root in _database.GetRootElements().Where(r => r.ScheduleID == scheduleId))
            {
                backgroundSynchronizationManager.SynchronizeNow(GuiProviderContext.Empty, root.LocalPath);
            }
            if (sqlServerBackupFeature != null && sqlServerBackupFeature.Enabled)
            {
                foreach (IDatabaseServerTask serverTask in sqlServerBackupFeature.BackupConfiguration.GetAllServerTasks().Where(st => st.AutoAddDBs && st.UpdateScheduleId == scheduleId))
                {
                    sqlServerBackupFeature.AddNewDatabasesBackups(serverTask.Server, _database.GetFilter(serverTask), GuiProviderContext.Empty);
                }
                // Schedule id 0 means the database follows the schedule of its server task.
                foreach (IDatabaseBackupTask task in sqlServerBackupFeature.BackupConfiguration.GetAllTasks().Where(t => t.ScheduleId == scheduleId ||
                         t.ScheduleId == 0 && sqlServerBackupFeature.BackupConfiguration.GetServerTask(t.Server).ScheduleId == scheduleId))
                {
                    try
                    {
                        if (trigger != null && trigger.DBBackupOptions != null)
                        {
                            sqlServerBackupFeature.SynchronizeNow(task.Server, task.DatabaseName, trigger.DBBackupOptions, null, GuiProviderContext.Empty);
                        }
                        else
                        {
                            sqlServerBackupFeature.SynchronizeNow(task.Server, task.DatabaseName, null, GuiProviderContext.Empty);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteException(e);
                    }
                }
            }
        }

        public IScheduleDescriptor[] GetSchedulesDescriptors()
        {
            return _localStore.GetSchedulesDescriptors();
        }

        public Schedule GetSchedule(long scheduleId)
        {
            return _localStore.GetSchedule(scheduleId);
        }

        public void Delete(long scheduleId, string scheduleName)
        {
            ICrashRecoveryInfoHandle handle = _crashRecoveryManager.Register(new ScheduleDeleteCrashRecoveryInfo(scheduleId, scheduleName));
            _localStore.DeleteById(scheduleId);
            _remoteStore.Delete(scheduleName);
            handle.Remove();
            OnScheduleChanged();
        }

        public long SetScheduleForTaskWithMigration(ISynchronizationRoot syncRoot, long scheduleId, bool createCR = true)
        {
            ICrashRecoveryInfoHandle handle = createCR ? _crashRecoveryManager.Register(new MigrateTaskCrashRecoveryInfo(syncRoot.LocalPath, scheduleId)) : null;
            _localStore.SetScheduleForTask(syncRoot, scheduleId);
            long idOnServer = _remoteStore.SetScheduleForTaskWithMigration(syncRoot, _database.GetScheduleName(scheduleId));
            if (handle != null)
            {
                handle.Remove();
            }
            return idOnServer;
        }

        public void SetScheduleForTask(ISynchronizationRoot syncRoot, long scheduleId, bool createCR = true)
        {
            ICrashRecoveryInfoHandle handle = createCR ? _crashRecoveryManager.Register(new TaskScheduleUpdateCrashRecoveryInfo(syncRoot.LocalPath, scheduleId)) : null;
            _localStore.SetScheduleForTask(syncRoot, scheduleId);
            _remoteStore.SetScheduleForTask(syncRoot, _database.GetScheduleName(scheduleId));
            if (handle != null)
            {
                handle.Remove();
            }
        }

        public void SetScheduleForTask(IDatabaseBackupTask syncRoot, long scheduleId, bool createCR = true)
        {
            _localStore.SetScheduleForTask(syncRoot, scheduleId);
            // Schedule id 0 means the database follows the schedule of its server task.
            _remoteStore.SetScheduleForTask(syncRoot, _database.GetScheduleName(scheduleId == 0 ? _sqlServerBackup.BackupConfiguration.GetServerTask(syncRoot.Server).ScheduleId : scheduleId));
        }

        public void SetScheduleForTask(IDatabaseServerTask syncRoot, long scheduleId, bool createCR = true)
        {
            _localStore.SetScheduleForTask(syncRoot, scheduleId);
        }

        public IScheduleDescriptor GetDefaultSchedule(ScheduleType sType)
        {
            return GetSchedulesDescriptors().FirstOrDefault(d => d.Type == sType);
        }

        public DateTime GetScheduleNextRuntime(long scheduleId)
        {
            return _localStore.GetNextRunTime(scheduleId);
        }

        public void ListWindowsTaskToLog()
        {
            _localStore.ListWindowsTaskToLog();
        }

        private void OnScheduleChanged()
        {
            EventHandler handler = ScheduleChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
