using System;
using System.Xml.Serialization;

namespace JalraNia.TaskScheduler
{
    /// <summary>
    /// trigger that is active monthly during the specified days
    /// </summary>
    [Serializable()]
    public class MonthlyDaysOfWeekTrigger : Trigger
    {
        /// <summary>
        /// Type is MonthlyDaysOfWeek, though the class holds only an interval.
        /// </summary>
        public override TriggerType Type
        {
            get { return TriggerType.MonthlyDaysOfWeek; }
        }

        private UInt32 _interval;
        public UInt32 Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }
    }
}
