using System;
using System.Collections.Generic;
using System.Linq;
using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;
using JalraNia.Configuration;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using JalraNia.TaskScheduler;
using JalraNia.TaskScheduler.Enums;
using Utils;

namespace IBardHighLevel.TaskScheduler.Migration
{
    /// <summary>
    /// Converts the schedules of the previous version (a grid of hours of the week, kept in the
    /// old schedule tables of the synchronization database and of the database backup store) into
    /// schedules with weekly triggers, moves the tasks that used them to the new ones (binding
    /// the file tasks on the server), and removes the old schedules.
    /// </summary>
    public class EnhencedSchedulesMigrationPerformer
    {
        private static readonly TimeSpan RepeatSpan = TimeSpan.FromMinutes(15);

        private readonly ISynchronizationDatabase _synchronizationDatabase;
        private readonly IDatabaseBackupConfiguration _backupConfiguration;
        private readonly IDatabaseBackupConfiguration _oldBackupConfiguration;
        private readonly IScheduler _scheduleFacade;
        private readonly IGuiDispatcher _guiDispatcher;
        private readonly ILoggedUserContext _loggedUserContext;

        public EnhencedSchedulesMigrationPerformer(ISynchronizationDatabase synchronizationDatabase, IDatabaseBackupConfiguration backupConfiguration,
                                                   IDatabaseBackupConfiguration oldBackupConfiguration, IScheduler scheduleFacade, IGuiDispatcher guiDispatcher,
                                                   IRemoteDataProvider webServices, ProfileConfiguration profileConfiguration, ICredentialsStore credentialsStore,
                                                   ILoggedUserContext loggedUserContext)
        {
            _synchronizationDatabase = synchronizationDatabase;
            _backupConfiguration = backupConfiguration;
            _oldBackupConfiguration = oldBackupConfiguration;
            _scheduleFacade = scheduleFacade;
            _guiDispatcher = guiDispatcher;
            _loggedUserContext = loggedUserContext;
        }

        /// <summary>
        /// True when schedules of the previous version were converted.
        /// </summary>
        public bool Perform()
        {
            bool converted = false;
#pragma warning disable 618
            foreach (BaseScheduleData old in _synchronizationDatabase.GetAllSchedules().ToList())
            {
                Schedule schedule = Convert(old, ScheduleType.Normal);
                _scheduleFacade.Persist(schedule);
                foreach (ISynchronizationRoot root in _synchronizationDatabase.GetRootElements().Where(r => r.ScheduleID == old.ProfileId))
                {
                    _scheduleFacade.SetScheduleForTaskWithMigration(root, schedule.ProfileId);
                }
                MoveDatabaseTasks(old.ProfileId, schedule.ProfileId);
                _synchronizationDatabase.DeleteSchedule(old, null);
                converted = true;
            }
            // The current configuration keeps no schedules of its own (GetAllSchedules throws there): only the old one has them.
            if (_oldBackupConfiguration != null)
            {
                foreach (DBBackupScheduleData old in _oldBackupConfiguration.GetAllSchedules().ToList())
                {
                    Schedule schedule = Convert(old, ScheduleType.Normal);
                    _scheduleFacade.Persist(schedule);
                    MoveDatabaseTasks(old.ProfileId, schedule.ProfileId);
                    _oldBackupConfiguration.RemoveSchedule(old);
                    converted = true;
                }
            }
#pragma warning restore 618
            if (converted)
            {
                Logger.WriteText(_loggedUserContext, "Schedules of the previous version converted");
            }
            return converted;
        }

        /// <summary>
        /// A database backup task whose schedule is gone gets the default database schedule. Schedule
        /// id 0 is no missing schedule: the task follows its server task's schedule.
        /// </summary>
        public void ValidateDBSchedule()
        {
            if (_backupConfiguration == null)
            {
                return;
            }
            IScheduleDescriptor defaultSchedule = _scheduleFacade.GetDefaultSchedule(ScheduleType.DatabaseBackupDefault);
            if (defaultSchedule == null)
            {
                return;
            }
            var existing = new HashSet<long>(_scheduleFacade.GetSchedulesDescriptors().Select(d => d.ProfileId));
            foreach (IDatabaseBackupTask task in _backupConfiguration.GetAllTasks().Where(t => t.ScheduleId != 0 && !existing.Contains(t.ScheduleId)))
            {
                _scheduleFacade.SetScheduleForTask(task, defaultSchedule.ProfileId);
            }
        }

        private void MoveDatabaseTasks(long oldScheduleId, long newScheduleId)
        {
            if (_backupConfiguration == null)
            {
                return;
            }
            foreach (IDatabaseBackupTask task in _backupConfiguration.GetAllTasks().Where(t => t.ScheduleId == oldScheduleId))
            {
                _scheduleFacade.SetScheduleForTask(task, newScheduleId);
            }
        }

        /// <summary>
        /// One weekly trigger per hour of the day that the old grid marks, on the days marked for
        /// that hour, repeating every quarter of an hour through the hour.
        /// </summary>
        public static Schedule Convert(BaseScheduleData old, ScheduleType type)
        {
            var schedule = new Schedule { Name = old.Name, Type = type };
            for (int hour = 0; hour < 24; hour++)
            {
                var trigger = new WeeklyTrigger
                                  {
                                      WeeksInterval = 1,
                                      BeginTime = TimeSpan.FromHours(hour),
                                      RepeatInterval = new RepeatInterval { Enabled = true, RepeatSpan = RepeatSpan, DurationSpan = TimeSpan.FromHours(1) }
                                  };
                foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                {
                    if (old[hour, day])
                    {
                        trigger.IncludeDay(day);
                    }
                }
                if (trigger.WeekDays != DaysOfTheWeek.None)
                {
                    schedule.Triggers.Add(trigger);
                }
            }
            return schedule;
        }
    }
}
