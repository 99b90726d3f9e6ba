/*
 * A named schedule made of triggers, with factory methods for the default file-backup and
 * database-backup schedules. Clone builds a deep copy by calling CloneTrigger on every trigger and
 * adding the results to a new collection. The profile properties map the schedule onto
 * IProfiledItem: ProfileId reads a missing Id as 0, and IsDefaultProfile follows Type. Type is not
 * written to XML, while Id, Name and the triggers are.
 */
namespace JalraNia.TaskScheduler
{
    using DataElements;
    using Language;
    using System;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using Utils;

    [Serializable]
    public class Schedule : IProfiledItem, ICloneable
    {
        
        private string _name;
        
        private long? _id;

        public long? Id { get { return this._id; } set { this._id = value; } }

        public bool IsDefaultProfile { get { return this.Type != ScheduleType.Normal; } }
        
        /// <summary>
        /// Always true, which makes IsOwn always false whatever Type is.
        /// </summary>
        public bool IsNamedProfile { get { return true; } }

        public string Name { get { return this._name; } set { this._name = value; } }
        
        public string UserFriendlyName { get { return this._name; } }

        [XmlIgnore]
        public long ProfileId
        {
            get
            {
                // A schedule that has not yet been given an Id reports 0; setting ProfileId always
                // stores a value into Id.
                if (!_id.HasValue)
                {
                    return 0L;
                }
                return _id.Value;
            }
            set
            {
                this._id = value;
            }
        }

        public bool IsOwn { get { return !this.IsNamedProfile && !this.IsDefaultProfile; } }
        
        /// <summary>
        /// Each concrete trigger type is listed so that XmlSerializer can write and read the
        /// abstract Trigger items. A trigger class not listed here cannot go through XML in this
        /// collection.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(Type = typeof(OnIdleTrigger))]
        [XmlArrayItem(Type = typeof(DailyTrigger))]
        [XmlArrayItem(Type = typeof(MonthlyTrigger))]
        [XmlArrayItem(Type = typeof(MonthlyDaysOfWeekTrigger))]
        [XmlArrayItem(Type = typeof(WeeklyTrigger))]
        public PersistenceCollection<Trigger> Triggers { get { return this.triggers; } set { this.triggers = value; } }
        private PersistenceCollection<Trigger> triggers = new PersistenceCollection<Trigger>();

        [XmlIgnore]
        public ScheduleType Type { get { return this.scheduleType; } set { this.scheduleType = value; } }
        private ScheduleType scheduleType;

        #region ICloneable Members

        public object Clone()
        {
            Schedule schedule = new Schedule();

            schedule._id = this.Id;
            schedule._name = this.Name;
            schedule.Type = this.Type;

            PersistenceCollection<Trigger> triggers = new PersistenceCollection<Trigger>();

            foreach (Trigger item in this.Triggers)
            {
                // Each trigger is cloned, so changes to the copy's triggers or to their repeat and
                // backup settings leave this schedule unchanged.
                triggers.Add(item.CloneTrigger());
            }

            schedule.Triggers = triggers;

            return schedule;
        }

        #endregion
        public static Schedule GetDefaultFilesSchedule()
        {
            Schedule schedule = new Schedule();
            schedule.Type = ScheduleType.FileBackupDefault;
            schedule.Name = Resource.DefaultFileScheduleName;

            
            DailyTrigger trigger= new DailyTrigger();
            // Repeating every 15 minutes over a 24-hour span from midnight gives 24 × 60 / 15 = 96
            // runs each day.
            RepeatInterval ri = new RepeatInterval()
            {
                Enabled = true,
                RepeatSpan = new TimeSpan(0, 15, 0),
                DurationSpan = new TimeSpan(24, 0, 0),
            };

            trigger.BeginTime = new TimeSpan(0, 0, 0);
            trigger.RepeatInterval = ri;
            trigger.DaysInterval = 1;
            
            
            schedule.Triggers.Add(trigger);

           return schedule;
        }

        public static Schedule GetDefaultDBSchedule()
        {
            Schedule schedule = new Schedule();
            schedule.Type = ScheduleType.DatabaseBackupDefault;
            schedule.Name = Resource.DefaultDBScheduleName;

            Random random = new Random();

            DailyTrigger trigger = new DailyTrigger();
            // Picks a random start time: the hour is 0 to 23 and the minute is a multiple of 5
            // from 0 to 55. For example, Next(24) = 13 and Next(12) = 7 give 13:35. No repeat
            // window or backup options are set, so both stay null.
            trigger.BeginTime = new TimeSpan(random.Next(24), random.Next(12) * 5, 0);
            trigger.DaysInterval = 1;

            schedule.Triggers.Add(trigger);

            return schedule;
        }
    }
}
