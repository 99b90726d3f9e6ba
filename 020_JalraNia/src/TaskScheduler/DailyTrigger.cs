/*
 * A schedule trigger that fires every DaysInterval days at the inherited BeginTime. CloneTrigger
 * gives an independent copy: it clones the repeat window and backup options and leaves a missing
 * one null. Equality first compares DaysInterval and then defers to ScheduleTrigger, which
 * compares BeginTime and goes on to Trigger.
 */
namespace JalraNia.TaskScheduler
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using Language;
    using Utils;

    [Serializable]
    public class DailyTrigger : ScheduleTrigger
    {
        private short daysInterval;

        /// <summary>
        /// Number of every days for task trigger to occur. Specifies the interval between the days in the schedule.
        /// </summary>
        public short DaysInterval { get { return this.daysInterval; } set { this.daysInterval = value; } }

        public override TriggerType Type { get { return TriggerType.Daily; } }
        
        public override string Name { get { return Resource.Daily; } }

        /// <summary>
        /// Double dispatch: the DailyTrigger overload is chosen at compile time, so the visitor
        /// gets the concrete type without a cast.
        /// </summary>
        public override void Accept(ITriggerVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override Trigger CloneTrigger()
        {
            return new DailyTrigger()
            {
                BeginTime = this.BeginTime,
                RepeatInterval = this.RepeatInterval != null ? this.RepeatInterval.CloneRepeatInterval() : null,
                DBBackupOptions = this.DBBackupOptions != null ? (DBBackupOptions)this.DBBackupOptions.Clone() : null,
                DaysInterval = this.DaysInterval,
            };
        }

        private static EqualityHelper<DailyTrigger>.EqualityHelperComparer<DailyTrigger> equalityHelperForDailyTrigger;

        private static bool EqualsForDailyTrigger(DailyTrigger lhs, DailyTrigger rhs)
        {
            return lhs.DaysInterval == rhs.DaysInterval;
        }

        public override bool Equals(object obj)
        {
            if (DailyTrigger.equalityHelperForDailyTrigger == null)
            {
                DailyTrigger.equalityHelperForDailyTrigger = DailyTrigger.EqualsForDailyTrigger;
            }
            // The && stops early, so base.Equals runs only when the day intervals match.
            return EqualityHelper<DailyTrigger>.Equals(this, obj, equalityHelperForDailyTrigger) && base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Mixes the base hash with DaysInterval, matching the fields Equals checks at both
            // levels.
            return EqualityHelper<DailyTrigger>.GetHashCode(new object[]
            {
                base.GetHashCode(),
                this.DaysInterval
            });
        }
    }
}
