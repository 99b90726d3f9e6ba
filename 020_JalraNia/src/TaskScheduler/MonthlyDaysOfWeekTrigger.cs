/*
 * A schedule trigger that selects a day of the month by a DayOfWeek and a WeekOfTheMonth value and
 * fires at the inherited BeginTime. CloneTrigger copies both selectors and the begin time, and it
 * clones the repeat window and backup options, keeping null ones null. Equality checks the two
 * selectors and then defers to ScheduleTrigger and Trigger, and the hash mixes the base hash with
 * the same two selectors.
 */
namespace JalraNia.TaskScheduler
{
    using JalraNia.TaskScheduler.Enums;
    using System;
    using System.Runtime.CompilerServices;
    using Language;
    using Utils;

    [Serializable]
    public class MonthlyDaysOfWeekTrigger : ScheduleTrigger
    {
        /// <summary>
        /// Defaults to DayOfWeek.Sunday (value 0) until set.
        /// </summary>
        private DayOfWeek _weekDay;

        private WeekOfTheMonth _weekOfMonth;

        public DayOfWeek WeekDay
        {
            get
            {
                return this._weekDay;
            }
            set
            {
                this._weekDay = value;
            }
        }

        public WeekOfTheMonth WeekOfMonth
        {
            get
            {
                return this._weekOfMonth;
            }
            set
            {
                this._weekOfMonth = value;
            }
        }

        public override TriggerType Type
        {
            get
            {
                return TriggerType.MonthlyDaysOfWeek;
            }
        }

        public override string Name
        {
            get
            {
                return Resource.MonthlyOnSelectedDays;
            }
        }

        public override Trigger CloneTrigger()
        {
            // The repeat window and backup options are cloned rather than shared, so editing the
            // copy's settings leaves this trigger unchanged.
            return new MonthlyDaysOfWeekTrigger
            {
                RepeatInterval = ((this.RepeatInterval != null) ? this.RepeatInterval.CloneRepeatInterval() : null),
                DBBackupOptions = ((this.DBBackupOptions != null) ? ((DBBackupOptions)this.DBBackupOptions.Clone()) : null),
                BeginTime = base.BeginTime,
                WeekDay = this.WeekDay,
                WeekOfMonth = this.WeekOfMonth
            };
        }

        public override void Accept(ITriggerVisitor visitor)
        {
            // Hands the visitor this object typed as MonthlyDaysOfWeekTrigger, so the visitor
            // picks the overload for this trigger kind.
            visitor.Visit(this);
        }

        private static EqualityHelper<MonthlyDaysOfWeekTrigger>.EqualityHelperComparer<MonthlyDaysOfWeekTrigger> equalityHelperForMonthlyDaysOfWeekTrigger;

        private static bool EqualsForMonthlyDaysOfWeekTrigger(MonthlyDaysOfWeekTrigger lhs, MonthlyDaysOfWeekTrigger rhs)
        {
            return lhs.WeekOfMonth == rhs.WeekOfMonth && lhs.WeekDay == rhs.WeekDay;
        }

        public override bool Equals(object obj)
        {
            if (MonthlyDaysOfWeekTrigger.equalityHelperForMonthlyDaysOfWeekTrigger == null)
            {
                MonthlyDaysOfWeekTrigger.equalityHelperForMonthlyDaysOfWeekTrigger = MonthlyDaysOfWeekTrigger.EqualsForMonthlyDaysOfWeekTrigger;
            }
            // Base fields are compared only once WeekOfMonth and WeekDay already match, since &&
            // stops at the first false.
            return EqualityHelper<MonthlyDaysOfWeekTrigger>.Equals(this, obj, equalityHelperForMonthlyDaysOfWeekTrigger) && base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return EqualityHelper<MonthlyDaysOfWeekTrigger>.GetHashCode(new object[]
            {
                base.GetHashCode(),
                this.WeekOfMonth,
                this.WeekDay
            });
        }
    }
}
