using System;

namespace JalraNia.DataElements
{
    /// <summary>
    /// A week of hours in which synchronization is allowed: one flag for each hour (0-23) of each
    /// day of the week. A new schedule allows nothing.
    /// </summary>
    [Serializable]
    public abstract class BaseScheduleData : ProfiledItem
    {
        public const int HoursInDay = 24;
        public const int DaysInWeek = 7;

        private bool[,] _allowed = new bool[DaysInWeek, HoursInDay];

        protected BaseScheduleData(long ID, bool isDefaultSchedule)
            : base(ID, isDefaultSchedule)
        {
        }

        protected BaseScheduleData(long ID, string scheduleName)
            : base(ID, scheduleName)
        {
        }

        /// <summary>
        /// Whether synchronization is allowed in the given hour of the given day.
        /// </summary>
        public bool this[int hour, DayOfWeek day]
        {
            get
            {
                CheckHour(hour);
                return _allowed[(int)day, hour];
            }
            set
            {
                CheckHour(hour);
                _allowed[(int)day, hour] = value;
            }
        }

        public void SetAllToValue(bool value)
        {
            for (int day = 0; day < DaysInWeek; day++)
            {
                for (int hour = 0; hour < HoursInDay; hour++)
                {
                    _allowed[day, hour] = value;
                }
            }
        }

        public override void CopyTo(ProfiledItem target)
        {
            base.CopyTo(target);
            var schedule = target as BaseScheduleData;
            if (schedule != null)
            {
                schedule._allowed = (bool[,])_allowed.Clone();
            }
        }

        private static void CheckHour(int hour)
        {
            if (hour < 0 || hour >= HoursInDay)
            {
                throw new ArgumentOutOfRangeException("hour");
            }
        }
    }
}
