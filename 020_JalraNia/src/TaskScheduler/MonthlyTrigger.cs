/*
 * A schedule trigger whose settings are an array of boolean day flags plus the inherited
 * BeginTime. CloneTrigger copies the array, so a clone and its original never share it. Equality
 * compares the flags by content before deferring to ScheduleTrigger and Trigger.
 */
namespace JalraNia.TaskScheduler
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Language;
    using Utils;

    [Serializable]
    public class MonthlyTrigger : ScheduleTrigger
    {
        /// <summary>
        /// The array's length is not fixed here; Clone and Equals work with whatever length it has.
        /// </summary>
        private bool[] daysOfMonth;

        /// <summary>
        /// The getter hands out the stored array itself, so a caller who changes an element changes
        /// this trigger.
        /// </summary>
        public bool[] DaysOfMonth
        {
            get
            {
                return this.daysOfMonth;
            }
            set
            {
                this.daysOfMonth = value;
            }
        }

        public override TriggerType Type
        {
            get
            {
                return TriggerType.Monthly;
            }
        }

        public override string Name
        {
            get
            {
                return Resource.EveryMonth;
            }
        }

        public override Trigger CloneTrigger()
        {
            // DaysOfMonth must not be null here, because reading Length of a null array throws
            // NullReferenceException before anything is built.
            bool[] array = new bool[this.DaysOfMonth.Length];
            // Copying into a new array keeps the clone's flags apart from the original's. For
            // example, after copying {true, false}, setting the clone's first flag to false leaves
            // the original's first flag true.
            Array.Copy(this.DaysOfMonth, array, this.DaysOfMonth.Length);
            return new MonthlyTrigger
            {
                RepeatInterval = this.RepeatInterval != null ? this.RepeatInterval.CloneRepeatInterval() : null,
                DBBackupOptions = ((this.DBBackupOptions != null) ? ((DBBackupOptions)this.DBBackupOptions.Clone()) : null),
                BeginTime = base.BeginTime,
                DaysOfMonth = array
            };
        }

        public override void Accept(ITriggerVisitor visitor)
        {
            visitor.Visit(this);
        }

        private static EqualityHelper<MonthlyTrigger>.EqualityHelperComparer<MonthlyTrigger> equalityHelperForMonthlyTrigger;

        /// <summary>
        /// Compares array contents, so two separately built arrays with the same
        /// flags count as equal.
        /// </summary>
        private static bool EqualsForMonthlyTrigger(MonthlyTrigger lhs, MonthlyTrigger rhs)
        {
            // Reference equality covers the case where both arrays are null; if only one side is
            // null the result is false.
            return lhs.DaysOfMonth == rhs.DaysOfMonth ||
                   lhs.DaysOfMonth != null && rhs.DaysOfMonth != null && lhs.DaysOfMonth.SequenceEqual(rhs.DaysOfMonth);
        }

        public override bool Equals(object obj)
        {
            if (MonthlyTrigger.equalityHelperForMonthlyTrigger == null)
            {
                MonthlyTrigger.equalityHelperForMonthlyTrigger = MonthlyTrigger.EqualsForMonthlyTrigger;
            }
            return EqualityHelper<MonthlyTrigger>.Equals(this, obj, equalityHelperForMonthlyTrigger) && base.Equals(obj);
        }

        /// <summary>
        /// EqualityHelper hashes the array by its items, in step with the content comparison in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return EqualityHelper<MonthlyTrigger>.GetHashCode(new object[]
            {
                base.GetHashCode(),
                this.DaysOfMonth
            });
        }
    }
}
