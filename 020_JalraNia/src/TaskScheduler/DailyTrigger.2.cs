/*
 * Serializable daily trigger: Type always reports TriggerType.Daily, and Interval is an unsigned
 * 32-bit value kept in a plain backing field.
 */
using System;
using System.Xml.Serialization;

namespace JalraNia.TaskScheduler
{
    // <+SIMPLESPEC> "Trigger aktywowany codziennie w pewnej godzinie dnia"
    [Serializable()]
    public class DailyTrigger : Trigger
    {
        public override TriggerType Type
        {
            get { return TriggerType.Daily; }
        }

        /// <summary>
        /// No validation is done, so zero or any UInt32 value is accepted.
        /// </summary>
        private UInt32 _interval;
        public UInt32 Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }
    }
}
