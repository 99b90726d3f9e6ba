/*
 * A trigger tied to idle time rather than a time of day. It derives from Trigger directly, so it
 * has no BeginTime, and its only own setting is IdleTime. Equality compares IdleTime and then
 * defers to Trigger.Equals, and the hash combines the base hash with IdleTime.
 */
namespace JalraNia.TaskScheduler
{
    using System;
    using System.Runtime.CompilerServices;
    using Language;
    using Utils;

    [Serializable]
    public class OnIdleTrigger : Trigger
    {
        /// <summary>
        /// Unsigned, so it can never be negative; zero is allowed, and no unit is set here.
        /// </summary>
        private uint idleTime;

        public uint IdleTime
        {
            get
            {
                return this.idleTime;
            }
            set
            {
                this.idleTime = value;
            }
        }

        public override TriggerType Type
        {
            get
            {
                return TriggerType.OnIdle;
            }
        }

        public override string Name
        {
            get
            {
                return Resource.AfterIdleTime;
            }
        }

        /// <summary>
        /// Copies IdleTime and clones the repeat window and backup options; a missing one stays
        /// null.
        /// </summary>
        public override Trigger CloneTrigger()
        {
            // Unlike the schedule triggers, this one has no BeginTime to copy, because the class
            // does not inherit from ScheduleTrigger.
            return new OnIdleTrigger
            {
                RepeatInterval = this.RepeatInterval != null ? this.RepeatInterval.CloneRepeatInterval() : null,
                DBBackupOptions = ((this.DBBackupOptions != null) ? ((DBBackupOptions)this.DBBackupOptions.Clone()) : null),
                IdleTime = this.IdleTime
            };
        }

        public override void Accept(ITriggerVisitor visitor)
        {
            // Double dispatch: the visitor's OnIdleTrigger overload is called with the concrete
            // type.
            visitor.Visit(this);
        }

        private static EqualityHelper<OnIdleTrigger>.EqualityHelperComparer<OnIdleTrigger> equalityHelperForOnIdleTrigger;

        private static bool EqualsForOnIdleTrigger(OnIdleTrigger lhs, OnIdleTrigger rhs)
        {
            return lhs.IdleTime == rhs.IdleTime;
        }

        public override bool Equals(object obj)
        {
            if (OnIdleTrigger.equalityHelperForOnIdleTrigger == null)
            {
                OnIdleTrigger.equalityHelperForOnIdleTrigger = OnIdleTrigger.EqualsForOnIdleTrigger;
            }
            // base.Equals is reached only when the idle times match.
            return EqualityHelper<OnIdleTrigger>.Equals(this, obj, equalityHelperForOnIdleTrigger) && base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return EqualityHelper<OnIdleTrigger>.GetHashCode(new object[]
            {
                base.GetHashCode(),
                this.IdleTime
            });
        }
    }
}
