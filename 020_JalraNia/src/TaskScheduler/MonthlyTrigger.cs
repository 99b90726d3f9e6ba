namespace JalraNia.TaskScheduler
{
    using System;
    using System.Runtime.CompilerServices;
    using Language;
    using Utils;

    [Serializable]
    public class MonthlyTrigger : ScheduleTrigger
    {
        private bool[] daysOfMonth;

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

        /// <summary>
        /// Copies the day flags into a new array so later edits to either trigger's array do not
        /// affect the other.
        /// </summary>
        public override Trigger CloneTrigger()
        {
            bool[] array = new bool[this.DaysOfMonth.Length];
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
            return MonthlyTrigger.DaysEqual(lhs.DaysOfMonth, rhs.DaysOfMonth);
        }

        private static bool DaysEqual(bool[] a, bool[] b)
        {
            if (a == b)
            {
                return true;
            }
            if (a == null || b == null || a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }

        private static int DaysHash(bool[] days)
        {
            if (days == null)
            {
                return 0;
            }
            unchecked
            {
                int hash = days.Length;
                for (int i = 0; i < days.Length; i++)
                {
                    hash = hash * 31 + (days[i] ? 1 : 0);
                }
                return hash;
            }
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
        /// The array enters the hash by its contents, in step with the content comparison in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return EqualityHelper<MonthlyTrigger>.GetHashCode(new object[]
            {
                base.GetHashCode(),
                MonthlyTrigger.DaysHash(this.DaysOfMonth)
            });
        }
    }
}
