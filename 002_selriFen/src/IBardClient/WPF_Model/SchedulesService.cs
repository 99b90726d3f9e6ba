using System;
using System.Collections.Generic;
using System.Linq;
using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.TaskScheduler;
using JalraNia.TaskScheduler.Enums;
using selriFen.WPF_Model.Services;
using Language;
using Unity;
using ServiceClientCommon;
using Utils;
using Utils.Helpers;

namespace IBardClient.WPF_Model
{
    /// <summary>
    /// Service which manages schedules.
    /// </summary>
    public class SchedulesService : ProfilesService
    {
        private IList<IScheduleDescriptor> _allSchedules;

        private IScheduler _scheduleFacade;

        private IProfilesDatabase _profilesDatabase;

        private ISQLServerBackupFeature _sqlBackupFeature;
        /// <summary>
        /// List of files schedule datas.
        /// </summary>
        public IList<IScheduleDescriptor> FilesScheduleDatas
        {
            get { return _allSchedules; }
        }

        /// <summary>
        /// List of SQL server schedule datas.
        /// </summary>
        public IList<IScheduleDescriptor> SQLServersScheduleDatas
        {
            get
            {
                return _allSchedules;
            }
        }

        /// <summary>
        /// List of databases schedule datas.
        /// </summary>
        public IList<IScheduleDescriptor> DatabasesScheduleDatas
        {
            get
            {
                // A fresh list is built on every read, so adding the inherited entry never grows
                // _allSchedules.
                IList<IScheduleDescriptor> dbSchedulesDescriptors = new List<IScheduleDescriptor>();
                foreach (IScheduleDescriptor descriptor in _allSchedules)
                {
                    dbSchedulesDescriptors.Add(descriptor);
                }
                // The extra entry exists only in this copy, so the shared list never contains it;
                // it has id 0 and a fixed type value.
                ScheduleDescriptor serverInheritDescriptor = new ScheduleDescriptor(0L, (ScheduleType)78,Resource.SQLServerInheritedScheduleName);
                dbSchedulesDescriptors.Add(serverInheritDescriptor);
                return dbSchedulesDescriptors;
            }
        }

        /// <summary>
        ///  All schedules.
        /// </summary>
        public IList<IScheduleDescriptor> AllSchedules
        {
            get { return _allSchedules; }
            set { _allSchedules = value; }
        }

        /// <summary>
        /// Method which injects dependencies.
        /// </summary>
        /// <param name="serviceFacade">Service facade which handles IBardClient.</param>
        [InjectionMethod]
        public void Inject(IServiceFacade serviceFacade)
        {
            _profilesDatabase = serviceFacade.SynchronizationDatabase;
            _sqlBackupFeature = serviceFacade.SQLServerBackup;
            _scheduleFacade = serviceFacade.ScheduleFacade;
        }

        /// <summary>
        /// Method which opens schedules service.
        /// </summary>
        protected override void OnOpen()
        {
            // Loaded once when the service opens; later changes go through Add, Set and Remove to
            // keep this cache in step with the scheduler.
            _allSchedules = new List<IScheduleDescriptor>(_scheduleFacade.GetSchedulesDescriptors());
        }

        /// <summary>
        /// Method which closes schedules service.
        /// </summary>
        protected override void OnClose()
        {
            // After close every list property returns null until the service is opened again.
            _allSchedules = null;
        }
        /// <summary>
        /// Method which creates new schedule.
        /// </summary>
        /// <returns>New created schedule.</returns>
        public Schedule CreateNewSchedule()
        {
            var now = DateTime.Now;
            // Seconds are kept, so a schedule created at 14:05:37 begins daily at 14:05:37.
            var timeCreated = new TimeSpan(now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // Repeat is off by default, but the 15 minute span over 24 hours is ready if the user
            // turns it on.
            var repeatInterval = new RepeatInterval
                                     {
                                         Enabled = false,
                                         RepeatSpan = new TimeSpan(0, 15, 0),
                                         DurationSpan = new TimeSpan(0, 24, 0, 0)
                                     };
            DailyTrigger trigger = new DailyTrigger
                                       {
                                           BeginTime = timeCreated, 
                                           RepeatInterval = repeatInterval,  
                                           DaysInterval = 1
                                       };
            // The empty name is expected to be replaced before Add, since the descriptor check
            // rejects names that cannot be null or duplicate.
            var schedule=new Schedule{Name = ""};
            schedule.Triggers.Add(trigger);
            return schedule;
        }

        /// <summary>
        /// Method which adds new schedule.
        /// </summary>
        /// <param name="schedule">Schedule which has to be added.</param>
        public IScheduleDescriptor Add(Schedule schedule)
        {
            // Trigger rules are checked before the name rules, and both before anything is
            // persisted, so a failed check leaves storage untouched.
            ContraintsCheck(schedule);
            var descriptor = new ScheduleDescriptor(schedule);
            ContraintsCheck(descriptor);
            _scheduleFacade.Persist(schedule);
            var filledDescrpitor =
                _scheduleFacade.GetSchedulesDescriptors().Where(sd => sd.Name == schedule.Name).First();
            descriptor = new ScheduleDescriptor(schedule);
            // The cache gets the descriptor read back from storage, not the locally built one.
            _allSchedules.Add(filledDescrpitor);
            return filledDescrpitor;
        }

        public void Remove(IScheduleDescriptor scheduleDescriptor)
        {
            // Server tasks still pointing at the deleted schedule are moved to the default
            // schedule id, for both backup and update schedules.
            _scheduleFacade.Delete(scheduleDescriptor.ProfileId,scheduleDescriptor.Name);
            // update sql servers list
            foreach (IDatabaseServerTask serverTask in _sqlBackupFeature.BackupConfiguration.GetAllServerTasks().Where(st=>st.ScheduleId==scheduleDescriptor.ProfileId||st.UpdateScheduleId==scheduleDescriptor.ProfileId))
            {
                if(serverTask.ScheduleId==scheduleDescriptor.ProfileId)
                    serverTask.ScheduleId = DBBackupScheduleData.DefaultId;
                if(serverTask.UpdateScheduleId==scheduleDescriptor.ProfileId)
                    serverTask.UpdateScheduleId = DBBackupScheduleData.DefaultId;
                // Each changed server task is written back individually.
                _sqlBackupFeature.BackupConfiguration.UpdateServerBackupTask(serverTask);
                ICollection<IDatabaseBackupTask> dbTasks =
                    _sqlBackupFeature.BackupConfiguration.GetAllTasksFromServer(serverTask.Server);
                foreach (IDatabaseBackupTask dbTask in dbTasks.Where(dbTask=>dbTask.ScheduleId==scheduleDescriptor.ProfileId))
                {
                    _scheduleFacade.SetScheduleForTask(dbTask, 0);
                }
            }
            // The cached entry is removed only after storage and server tasks are updated.
            _allSchedules.Remove(scheduleDescriptor);
        }
        
        /// <summary>
        /// Method which set's schedule.
        /// </summary>
        /// <param name="oldItem">Old version of schedule.</param>
        /// <param name="newItem">New version of schedule.</param>
        /// <returns>New schedule.</returns>
        public IScheduleDescriptor Set(IScheduleDescriptor oldItem, Schedule newItem)
        {
            ContraintsCheck(newItem);
            IScheduleDescriptor updatedDescriptor = new ScheduleDescriptor(newItem);
            ContraintsCheck(updatedDescriptor);
            // The index is taken before persisting; the replacement keeps the same position in the
            // cached list.
            int itemIdx = _allSchedules.IndexOf(oldItem);
            _scheduleFacade.Persist(newItem);
            _allSchedules[itemIdx] = updatedDescriptor;
            return updatedDescriptor;
        }

        /// <summary>
        /// Method which gets schedule.
        /// </summary>
        /// <param name="scheduleDescriptor">Descriptor of schedule which has to be gotten.</param>
        /// <returns>Found schedule.</returns>
        public Schedule Get(IScheduleDescriptor scheduleDescriptor)
        {
            Schedule s = _scheduleFacade.GetSchedule(scheduleDescriptor.ProfileId);
            return s;
        }

        public void ContraintsCheck(IScheduleDescriptor scheduleDescriptor)
        {
            // Name and uniqueness are checked against the current cache.
            ConstraintsCheck(scheduleDescriptor,_allSchedules,Resource.ScheduleNameCannotBeNull,Resource.ScheduleNameAlreadyExists);
        }

        /// <summary>
        /// Method which check's schedule.
        /// </summary>
        /// <param name="schedule">Schedule to be checked.</param>
        public void ContraintsCheck(Schedule schedule)
        {
            ContraintsCheckVisitor cc=new ContraintsCheckVisitor();
            PersistenceCollection<Trigger> triggers = schedule.Triggers;
            // Every trigger is visited; the first one that breaks a rule throws and stops the
            // check.
            foreach (Trigger t in triggers)
            {
                t.Accept(cc);
            }
        }
        /// <summary>
        /// Class which check's trigger and throws proper exception, if schedule isn't valid.
        /// </summary>
        public class ContraintsCheckVisitor : ITriggerVisitor
        {
            /// <summary>
            /// Method which check's daily trigger.
            /// </summary>
            /// <param name="trigger">Tirgger to bo checked.</param>
            public void Visit(DailyTrigger trigger)
            {
                
            }

            /// <summary>
            /// Method which check's weekly trigger.
            /// </summary>
            /// <param name="trigger">Trigger to be checked.</param>
            public void Visit(WeeklyTrigger trigger)
            {
                // A weekly trigger must have at least one weekday.
                if (trigger.WeekDays == DaysOfTheWeek.NONE)
                    throw new ConstraintsNotSatisfiedException(Resource.NoDayOfTheWeekSelectedInTrigger);
            }

            /// <summary>
            /// Method which check's onidle trigger.
            /// </summary>
            /// <param name="trigger">Trigger to be checked.</param>
            public void Visit(OnIdleTrigger trigger)
            {
               
            }

            /// <summary>
            /// Method which check's monthly trigger.
            /// </summary>
            /// <param name="trigger">Trigger to be checked.</param>
            public void Visit(MonthlyTrigger trigger)
            {
                // True when at least one day of the month is selected; an empty array also counts
                // as none and throws.
                bool result = false;
                foreach (bool b in trigger.DaysOfMonth)
                {
                    result = result || b;
                }
                if(!result)
                    throw new ConstraintsNotSatisfiedException(Resource.NoDayOfTheMonthSelectedInTrigger);
            }

            /// <summary>
            /// Method which check's MonthlyDaysOfWeek trigger.
            /// </summary>
            /// <param name="trigger">Trigger to be checked.</param>
            public void Visit(MonthlyDaysOfWeekTrigger trigger)
            {
                
            }
        }
    }
}
