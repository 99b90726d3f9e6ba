using System;

namespace JalraNia.DataElements
{
    /// <summary>
    /// Stores a schedule's week of hours as bytes: one byte per hour (1 allowed, 0 not), 24 for
    /// each day from Sunday to Saturday, 168 in all.
    /// </summary>
    public static class ScheduleToByteArrayConverter
    {
        public const int Length = BaseScheduleData.DaysInWeek * BaseScheduleData.HoursInDay;

        public static byte[] ToArray(BaseScheduleData schedule)
        {
            if (schedule == null)
            {
                throw new ArgumentNullException("schedule");
            }

            var result = new byte[Length];
            for (int day = 0; day < BaseScheduleData.DaysInWeek; day++)
            {
                for (int hour = 0; hour < BaseScheduleData.HoursInDay; hour++)
                {
                    result[day * BaseScheduleData.HoursInDay + hour] = schedule[hour, (DayOfWeek)day] ? (byte)1 : (byte)0;
                }
            }

            return result;
        }

        public static void FromArray(byte[] array, BaseScheduleData schedule)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (schedule == null)
            {
                throw new ArgumentNullException("schedule");
            }
            if (array.Length != Length)
            {
                throw new ArgumentException("A schedule is stored as " + Length + " bytes.", "array");
            }

            for (int day = 0; day < BaseScheduleData.DaysInWeek; day++)
            {
                for (int hour = 0; hour < BaseScheduleData.HoursInDay; hour++)
                {
                    schedule[hour, (DayOfWeek)day] = array[day * BaseScheduleData.HoursInDay + hour] != 0;
                }
            }
        }
    }
}
