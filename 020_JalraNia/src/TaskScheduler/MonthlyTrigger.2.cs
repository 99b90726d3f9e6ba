using System;
using System.Xml.Serialization;
using JalraNia.TaskScheduler.Enums;

namespace JalraNia.TaskScheduler
{
    #region -=[OLD]=-
    // <+SIMPLESPEC> "Trigger aktywowany miesięcznie w pewnym dniu miesiąca i w pewnej godzinie tego dnia"
    /// <summary>
    /// trigger that is active monthly on the specified dates
    /// </summary>
    [Serializable()]
    public class MonthlyTrigger : Trigger
    {
        /// <summary>
        /// Type is Monthly; the class keeps its months, days and last-day setting.
        /// </summary>
        public override TriggerType Type
        {
            get { return TriggerType.Monthly; }
        }

        private UInt16 _monthInterval;
        public UInt16 MonthInterval
        {
            get { return _monthInterval; }
            set { _monthInterval = value; }
        }

        /// <summary>
        /// A mask of months; combine values as in All.
        /// </summary>
        private MonthsOfTheYear _monthsOfTheYear;
        public MonthsOfTheYear MonthsOfTheYear
        {
            get { return _monthsOfTheYear; }
            set { _monthsOfTheYear = value; }
        }

        /// <summary>
        /// A plain uint that the code does not check or decode.
        /// </summary>
        private uint _daysOfMonth;
        public uint DaysOfMonth
        {
            get { return _daysOfMonth; }
            set { _daysOfMonth = value; }
        }

        /// <summary>
        /// The last-day setting is kept apart from the day list.
        /// </summary>
        private Boolean _lastDayOfTheMonth;
        public Boolean LastDayOfTheMonth
        {
            get { return _lastDayOfTheMonth; }
            set { _lastDayOfTheMonth = value; }
        }
    }
     
    #endregion
}
