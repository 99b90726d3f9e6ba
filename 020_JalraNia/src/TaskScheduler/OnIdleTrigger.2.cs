using System;
using System.Xml.Serialization;

namespace JalraNia.TaskScheduler
{
    /// <summary>
    /// trigger that is activated each time the system is idle for specificaly amount of time
    /// </summary>
    [Serializable()]
    public class OnIdleTrigger : Trigger
    {
        /// <summary>
        /// The class has no duration field of its own.
        /// </summary>
        public override TriggerType Type
        {
            get { return TriggerType.OnIdle; }
        }

    }
}
