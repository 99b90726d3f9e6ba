/*
 * Base class for triggers that fire at a time of day. It adds BeginTime, which XML sees only as a
 * string, and reports that the time mode can be set. Its equality compares BeginTime before
 * deferring to Trigger.Equals, and derived triggers chain their own checks onto this one.
 */
namespace JalraNia.TaskScheduler
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using Utils;

    [Serializable]
    public abstract class ScheduleTrigger : Trigger
    {
        private TimeSpan _beginTime;

        /// <summary>
        /// Time in a day for task trigger to occur
        /// </summary>
        [XmlIgnore]
        public TimeSpan BeginTime { get { return this._beginTime; } set { this._beginTime = value; } }

        [XmlElement(ElementName = "BeginTime")]
        public string XmlBeginTime
        {
            get
            {
                // XML gets the TimeSpan text, for example 00:00:00 for midnight or 13:35:00; the
                // setter throws, so this property does not read the value back.
                return this._beginTime.ToString();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override bool CanSetTimeMode { get { return true; } }

        private static EqualityHelper<ScheduleTrigger>.EqualityHelperComparer<ScheduleTrigger> equalityHelperForScheduleTrigger;

        private static bool EqualsForScheduleTrigger(ScheduleTrigger lhs, ScheduleTrigger rhs)
        {
            return lhs.BeginTime == rhs.BeginTime;
        }

        public override bool Equals(object obj)
        {
            if (ScheduleTrigger.equalityHelperForScheduleTrigger == null)
            {
                ScheduleTrigger.equalityHelperForScheduleTrigger = ScheduleTrigger.EqualsForScheduleTrigger;
            }
            // Trigger.Equals runs only when the begin times match.
            return EqualityHelper<ScheduleTrigger>.Equals(this, obj, equalityHelperForScheduleTrigger) && base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return EqualityHelper<ScheduleTrigger>.GetHashCode(new object[]
            {
                base.GetHashCode(),
                this.BeginTime
            });
        }
    }
}
