using System;
using System.Xml.Serialization;
using JalraNia.TaskScheduler.Enums;

namespace JalraNia.TaskScheduler
{
    // <+SIMPLESPEC> "Trigger aktywowany w pewnych dniach tygodnia i w pewnej godzinie
    
    /// <summary>
    /// trigger that is active weekly in the specified days
    /// </summary>
    [Serializable()]
    public class WeeklyTrigger : Trigger
    {
        /// <summary>
        /// Type is Weekly; the class keeps a week interval and a day mask.
        /// </summary>
        public override TriggerType Type
        {
            get { return TriggerType.Weekly; }
        }

        /// <summary>
        /// No range is checked, so zero is accepted.
        /// </summary>
        private UInt16 _weekInterval;
        public UInt16 WeekInterval
        {
            get { return _weekInterval; }
            set { _weekInterval = value; }
        }


        /// <summary>
        /// Combine days with bitwise OR; for example Monday | Friday is 34.
        /// </summary>
        private DaysOfTheWeek _daysOfTheWeek;
        public DaysOfTheWeek DaysOfTheWeek
        {
            get { return _daysOfTheWeek; }
            set { _daysOfTheWeek = value; }
        }
    }
}
