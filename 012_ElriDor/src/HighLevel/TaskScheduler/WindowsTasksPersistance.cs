using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.TaskScheduler;
using Utils;
using Host = WindowsTaskScheduler;

namespace IBardHighLevel.TaskScheduler
{
    /// <summary>
    /// The local store of the schedules: each schedule with its triggers in the synchronization
    /// database, and one operating-system scheduled task per trigger, which runs the client's
    /// command line with "--triggerId=&lt;id&gt;" (and the user's profile hash) when the trigger is due;
    /// the client hands the trigger to the service, which synchronizes the tasks of the schedule.
    /// </summary>
    public class WindowsTasksPersistance : ILocalSchedulesStore
    {
        public const string ClientProgramName = "clientApp.exe";
        private static readonly TimeSpan HostPeriod = TimeSpan.FromSeconds(30);

        private readonly ISynchronizationDatabase _database;
        private readonly ISQLServerBackupFeature _sqlServerBackup;
        private readonly TriggersConverter _converter;
        private readonly TriggerNamingService _namingService;
        private readonly string _login;
        private readonly string _userHash;
        private readonly Host.TaskService _taskService;

        public WindowsTasksPersistance(ISynchronizationDatabase database, ISQLServerBackupFeature sqlServerBackup, TriggersConverter converter,
                                       TriggerNamingService namingService, string login, string userHash)
            : this(database, sqlServerBackup, converter, namingService, login, userHash, new Host.TaskService())
        {
            _taskService.Start(HostPeriod);
        }

        public WindowsTasksPersistance(ISynchronizationDatabase database, ISQLServerBackupFeature sqlServerBackup, TriggersConverter converter,
                                       TriggerNamingService namingService, string login, string userHash, Host.TaskService taskService)
        {
            _database = database;
            _sqlServerBackup = sqlServerBackup;
            _converter = converter;
            _namingService = namingService;
            _login = login;
            _userHash = userHash;
            _taskService = taskService;
        }

        /// <summary>
        /// The command of a trigger's task: the client program beside the service.
        /// </summary>
        public string ClientProgramPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ClientProgramName); }
        }

        public string GetTaskArguments(long triggerId)
        {
            return string.Format("--triggerId={0} --user=\"{1}\"", triggerId, _userHash);
        }

        public void Persist(Schedule schedule)
        {
            long[] oldTriggerIds = schedule.Id.HasValue ? _database.GetTriggerIdsForSchedule(schedule.Id.Value) : new long[0];
            _database.AddOrUpdateSchedule(schedule, null);
            var currentIds = new HashSet<long>();
            foreach (Trigger trigger in schedule.Triggers)
            {
                if (!trigger.Id.HasValue)
                {
                    continue;
                }
                currentIds.Add(trigger.Id.Value);
                _taskService.RegisterTask(_converter.GetTaskName(trigger),
                                          _converter.ToTaskDefinition(trigger, ClientProgramPath, GetTaskArguments(trigger.Id.Value)));
            }
            foreach (long oldId in oldTriggerIds.Where(id => !currentIds.Contains(id)))
            {
                _taskService.DeleteTask(_namingService.GetTaskName(oldId));
            }
        }

        public Trigger GetTrigger(long triggerId)
        {
            return _database.GetTriggerById(triggerId);
        }

        public IScheduleDescriptor[] GetSchedulesDescriptors()
        {
            return _database.GetSchedulesDescriptors();
        }

        public Schedule GetSchedule(long scheduleId)
        {
            return _database.GetSchedule(scheduleId);
        }

        public void Delete(Schedule schedule)
        {
            if (schedule == null || !schedule.Id.HasValue)
            {
                return;
            }
            DeleteById(schedule.Id.Value);
        }

        public void DeleteById(long id)
        {
            foreach (long triggerId in _database.GetTriggerIdsForSchedule(id))
            {
                _taskService.DeleteTask(_namingService.GetTaskName(triggerId));
            }
            _database.DeleteSchedule(id, null);
        }

        /// <summary>
        /// Removes the user's tasks whose trigger is no longer in the database, and registers the
        /// tasks of triggers that have none.
        /// </summary>
        public void Cleanup()
        {
            var registered = new HashSet<long>();
            foreach (Host.RegisteredTask task in _taskService.AllTasks)
            {
                long triggerId;
                if (!_namingService.TryGetTriggerId(task.Name, out triggerId))
                {
                    continue;
                }
                if (_database.TriggerExists(triggerId))
                {
                    registered.Add(triggerId);
                }
                else
                {
                    _taskService.DeleteTask(task.Name);
                }
            }
            foreach (IScheduleDescriptor descriptor in _database.GetSchedulesDescriptors())
            {
                Schedule schedule = _database.GetSchedule(descriptor.ProfileId);
                if (schedule == null)
                {
                    continue;
                }
                foreach (Trigger trigger in schedule.Triggers.Where(t => t.Id.HasValue && !registered.Contains(t.Id.Value)))
                {
                    _taskService.RegisterTask(_converter.GetTaskName(trigger),
                                              _converter.ToTaskDefinition(trigger, ClientProgramPath, GetTaskArguments(trigger.Id.Value)));
                }
            }
        }

        public void SetScheduleForTask(ISynchronizationRoot syncRoot, long scheduleId)
        {
            _database.SetSchedule(syncRoot, scheduleId);
            syncRoot.ScheduleID = scheduleId;
        }

        public void SetScheduleForTask(IDatabaseBackupTask syncRoot, long scheduleId)
        {
            syncRoot.ScheduleId = scheduleId;
            _sqlServerBackup.BackupConfiguration.UpdateTaskData(syncRoot);
        }

        public void SetScheduleForTask(IDatabaseServerTask syncRoot, long scheduleId)
        {
            syncRoot.ScheduleId = scheduleId;
            _sqlServerBackup.BackupConfiguration.UpdateServerBackupTask(syncRoot);
        }

        /// <summary>
        /// Brings the operating-system tasks in line with the database (after a profile moved or
        /// the tasks of the previous version were converted).
        /// </summary>
        public void Migrate()
        {
            Cleanup();
        }

        public void ListWindowsTaskToLog()
        {
            foreach (Host.RegisteredTask task in _taskService.AllTasks.Where(t => _namingService.IsOwnTask(t.Name)))
            {
                Logger.WriteText("Scheduled task {0}: {1} {2}, next run {3}", task.Name, task.Definition.Path, task.Definition.Arguments,
                                 task.NextRunTime);
            }
        }

        public DateTime GetNextRunTime(long scheduleId)
        {
            DateTime? next = null;
            foreach (long triggerId in _database.GetTriggerIdsForSchedule(scheduleId))
            {
                Host.RegisteredTask task = _taskService.GetTask(_namingService.GetTaskName(triggerId));
                DateTime? taskNext = task != null ? task.NextRunTime : null;
                if (taskNext.HasValue && (!next.HasValue || taskNext.Value < next.Value))
                {
                    next = taskNext;
                }
            }
            return next.GetValueOrDefault(DateTime.MaxValue);
        }
    }
}
