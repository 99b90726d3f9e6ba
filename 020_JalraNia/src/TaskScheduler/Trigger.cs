/*
 * Models schedule triggers. The abstract Trigger keeps an optional key, backup options, a first
 * run time and a repeat interval, and WeeklyTrigger adds a week interval and a set of weekday
 * flags. Copying goes through ICloneable.Clone into each subclass's CloneTrigger, and dispatch by
 * trigger kind goes through Accept with an ITriggerVisitor. Equality is layered: each class
 * compares its own fields with a lazily built static comparer, and WeeklyTrigger then also
 * requires the base comparison to match. Hash codes are combined in the same order.
 */
namespace JalraNia.TaskScheduler
{
    using System;

    #region Using Directives

    using JalraNia.TaskScheduler.Enums;

    using Language;

    using Utils;

    #endregion

    /// <summary>
    ///     Base abstract class.
    /// </summary>
    [Serializable]
    public abstract class Trigger : ICloneable
    {
        #region Fields

        /// <summary>
        /// Nullable, so a trigger that has not been stored has no key; it takes no part in Equals
        /// or GetHashCode.
        /// </summary>
        private long? _id;

        private DBBackupOptions dbBackupOptions;

        private DateTime firstRunTime;

        private RepeatInterval repeatInterval;

        /// <summary>
        /// One comparer shared by every Trigger instance; it is built on the first Equals call and
        /// reused after that.
        /// </summary>
        private static EqualityHelper<Trigger>.EqualityHelperComparer<Trigger> equalityHelperComparerInstance;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Trigger type - always, daily, never, weekly, etc.
        /// </summary>
        public abstract TriggerType Type { get; }

        /// <summary>
        /// Name of this type of trigger.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        ///     Primary key in the SQLite database
        /// </summary>
        public long? Id
        {
            get
            {
                return this._id;
            }

            set
            {
                this._id = value;
            }
        }

        public DBBackupOptions DBBackupOptions
        {
            get
            {
                return this.dbBackupOptions;
            }

            set
            {
                this.dbBackupOptions = value;
            }
        }

        /// <summary>
        ///     Weather setting for the begin time is allowed.
        ///     Setting for the trigger time is always allowed, but
        ///     it is not always possible to set the time
        /// </summary>
        public virtual bool CanSetTimeMode
        {
            // Base triggers report false, and a derived trigger has to override this to allow
            // setting the time mode.
            get
            {
                return false;
            }
        }

        /// <summary>
        ///     Actual begin time of task to run first
        /// </summary>
        public System.DateTime FirstRunTime
        {
            get
            {
                return this.firstRunTime;
            }

            set
            {
                this.firstRunTime = value;
            }
        }

        public RepeatInterval RepeatInterval
        {
            get
            {
                return this.repeatInterval;
            }
            set
            {
                this.repeatInterval = value;
            }
        }

        #endregion

        #region Interface Implementations
        #region ICloneable

        /// <summary>
        /// Returns whatever the concrete class's CloneTrigger builds, so each subclass decides how
        /// deep the copy goes.
        /// </summary>
        public object Clone()
        {
            return this.CloneTrigger();
        }

        #endregion
        #endregion

        #region Overriden Methods

        public override bool Equals(object obj)
        {
            // Two triggers are equal only when their repeat intervals are equal and their backup
            // options are equal under object.Equals, which also counts two nulls as equal.
            if (equalityHelperComparerInstance == null)
            {
                equalityHelperComparerInstance = new EqualityHelper<Trigger>.EqualityHelperComparer<Trigger>(
                    (a, b) =>
                    a.RepeatInterval.Equals(b.RepeatInterval) && object.Equals(a.DBBackupOptions, b.DBBackupOptions));
            }

            return EqualityHelper<Trigger>.Equals(this, obj, equalityHelperComparerInstance);
        }

        public override int GetHashCode()
        {
            // Hashes only the repeat interval, a field that Equals also compares, so equal
            // triggers yield the same hash.
            return EqualityHelper<Trigger>.GetHashCode(this.RepeatInterval);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Abstract, so every concrete trigger must build a copy of its own type; Clone returns
        /// that copy as object.
        /// </summary>
        public abstract Trigger CloneTrigger();

        /// <summary>
        /// Lets a visitor act on the concrete trigger type without type checks; WeeklyTrigger, for
        /// example, passes itself.
        /// </summary>
        public abstract void Accept(ITriggerVisitor visitor);
        #endregion
    }

    [Serializable]
    public class WeeklyTrigger : ScheduleTrigger
    {
        /// <summary>
        /// Number of weeks between runs as stored; any short value is accepted by the setter.
        /// </summary>
        private short weeksInterval;

        /// <summary>
        /// Bit flags for the selected weekdays; each Is…Included property reads or changes one bit
        /// of this value.
        /// </summary>
        private DaysOfTheWeek weekDays;

        private static EqualityHelper<WeeklyTrigger>.EqualityHelperComparer<WeeklyTrigger> weeklyEqualityHelperComparerInstance;

        public short WeeksInterval
        {
            get
            {
                return this.weeksInterval;
            }

            set
            {
                this.weeksInterval = value;
            }
        }

        public DaysOfTheWeek WeekDays
        {
            get
            {
                return this.weekDays;
            }

            set
            {
                this.weekDays = value;
            }
        }

        /// <summary>
        /// This property is derived from WeekDays, so XmlIgnore keeps XmlSerializer from writing it
        /// separately. The setter sets or clears only the Monday bit: with Monday|Friday, setting
        /// false leaves Friday.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsMondayIncluded
        {
            get
            {
                return (this.WeekDays & DaysOfTheWeek.Monday) == DaysOfTheWeek.Monday;
            }
            set
            {
                if (value)
                {
                    this.WeekDays |= DaysOfTheWeek.Monday;
                }
                else
                {
                    this.WeekDays &= ~DaysOfTheWeek.Monday;
                }
            }
        }

        /// <summary>
        /// Same pattern for the Tuesday bit, and the other day bits stay as they were.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsTuesdayIncluded
        {
            get
            {
                return (this.WeekDays & DaysOfTheWeek.Tuesday) == DaysOfTheWeek.Tuesday;
            }
            set
            {
                if (value)
                {
                    this.WeekDays |= DaysOfTheWeek.Tuesday;
                }
                else
                {
                    this.WeekDays &= ~DaysOfTheWeek.Tuesday;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsWednesdayIncluded
        {
            get
            {
                return (this.WeekDays & DaysOfTheWeek.Wednesday) == DaysOfTheWeek.Wednesday;
            }
            set
            {
                if (value)
                {
                    this.WeekDays |= DaysOfTheWeek.Wednesday;
                }
                else
                {
                    this.WeekDays &= ~DaysOfTheWeek.Wednesday;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsThursdayIncluded
        {
            get
            {
                return (this.WeekDays & DaysOfTheWeek.Thursday) == DaysOfTheWeek.Thursday;
            }
            set
            {
                if (value)
                {
                    this.WeekDays |= DaysOfTheWeek.Thursday;
                }
                else
                {
                    this.WeekDays &= ~DaysOfTheWeek.Thursday;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsFridayIncluded
        {
            get
            {
                return (this.WeekDays & DaysOfTheWeek.Friday) == DaysOfTheWeek.Friday;
            }
            set
            {
                if (value)
                {
                    this.WeekDays |= DaysOfTheWeek.Friday;
                }
                else
                {
                    this.WeekDays &= ~DaysOfTheWeek.Friday;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsSaturdayIncluded
        {
            get
            {
                return (this.WeekDays & DaysOfTheWeek.Saturday) == DaysOfTheWeek.Saturday;
            }
            set
            {
                if (value)
                {
                    this.WeekDays |= DaysOfTheWeek.Saturday;
                }
                else
                {
                    this.WeekDays &= ~DaysOfTheWeek.Saturday;
                }
            }
        }

        #region Overrides of Trigger

        public override TriggerType Type
        {
            get
            {
                return TriggerType.Weekly;
            }
        }

        public override string Name
        {
            get
            {
                // The display text comes from the Resource class, not a fixed string.
                return Resource.Weekly;
            }
        }

        #endregion

        [System.Xml.Serialization.XmlIgnore]
        public bool IsSundayIncluded
        {
            get
            {
                return (this.WeekDays & DaysOfTheWeek.Sunday) == DaysOfTheWeek.Sunday;
            }
            set
            {
                if (value)
                {
                    this.WeekDays |= DaysOfTheWeek.Sunday;
                }
                else
                {
                    this.WeekDays &= ~DaysOfTheWeek.Sunday;
                }
            }
        }

        /// <summary>
        /// Read-only, and true only when every bit in DaysOfTheWeek.All is set in WeekDays; extra
        /// bits do not change the result.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsAllDaysIncluded
        {
            get
            {
                return (this.WeekDays & DaysOfTheWeek.All) == DaysOfTheWeek.All;
            }
        }
        #region Overrides of Trigger

        /// <summary>
        /// RepeatInterval and DBBackupOptions are cloned, with null kept as null, and the other
        /// weekly fields are assigned directly. Id and FirstRunTime are not set, so the copy has a
        /// null Id and a default FirstRunTime.
        /// </summary>
        public override Trigger CloneTrigger()
        {
            return new WeeklyTrigger
                       {
                           RepeatInterval = this.RepeatInterval != null ? this.RepeatInterval.CloneRepeatInterval() : null,
                           DBBackupOptions = this.DBBackupOptions != null ? (DBBackupOptions)this.DBBackupOptions.Clone() : null,
                           BeginTime = this.BeginTime,
                           WeekDays = this.WeekDays,
                           WeeksInterval = this.WeeksInterval 
                       };
        }

        public override void Accept(ITriggerVisitor visitor)
        {
            // The argument's static type is WeeklyTrigger, so the call binds to the visitor method
            // that takes a WeeklyTrigger.
            visitor.Visit(this);
        }

        public void IncludeDay(System.DayOfWeek dayOfWeek)
        {
            // Turns System.DayOfWeek (Sunday 0 to Saturday 6) into a single bit: Wednesday is 3,
            // so the flag is 1 << 3 = 8. This matches WeekDays only if DaysOfTheWeek gives each
            // day the bit at its DayOfWeek number.
            var dayId = (int)dayOfWeek;
            var dayFlag = (DaysOfTheWeek)(1 << dayId);
            // Only adds the day: days already selected stay, and adding the same day twice changes
            // nothing.
            this.WeekDays |= dayFlag;
        }

        public override bool Equals(object obj)
        {
            if (weeklyEqualityHelperComparerInstance == null)
            {
                weeklyEqualityHelperComparerInstance = new EqualityHelper<WeeklyTrigger>.EqualityHelperComparer<WeeklyTrigger>(
                    (a, b) =>
                    a.WeekDays == b.WeekDays && 
                    a.WeeksInterval == b.WeeksInterval);
            }

            // WeekDays and WeeksInterval are compared first, then the base fields, and both
            // comparisons must succeed.
            var other = EqualityHelper<WeeklyTrigger>.Equals(this, obj, weeklyEqualityHelperComparerInstance);
            return other && base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Seeds the hash with the base hash from RepeatInterval, then mixes in the two weekly
            // fields that Equals also compares.
            return EqualityHelper<WeeklyTrigger>.GetHashCode(base.GetHashCode(), this.WeeksInterval, this.WeekDays);
        }
        #endregion
    }
}
