/*
 * Flag set of weekdays, one bit each from Sunday = 1 to Saturday = 64; All = 127 sets all seven.
 */
using System;

namespace JalraNia.TaskScheduler.Enums
{
    [Flags]
    public enum DaysOfTheWeek 
    {
        None = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        All = 127,
        // The callers' spelling of None.
        NONE = None
    }
}
