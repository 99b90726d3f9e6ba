// Stand-in for the Windows Task Scheduler host: the triggers of a task, with the rules that say
// when each one is due (the same fields as the schedule triggers of 020's JalraNia.TaskScheduler,
// which the service's converter maps one to one).
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WindowsTaskScheduler
{
    [XmlInclude(typeof(DailyTrigger))]
    [XmlInclude(typeof(WeeklyTrigger))]
    [XmlInclude(typeof(MonthlyTrigger))]
    [XmlInclude(typeof(MonthlyDOWTrigger))]
    [XmlInclude(typeof(IdleTrigger))]
    public abstract class Trigger
    {
        protected Trigger()
        {
            Enabled = true;
        }

        /// <summary>The first day the trigger counts from; its time of day is the start time of each run.</summary>
        public DateTime StartBoundary { get; set; }

        public bool Enabled { get; set; }

        /// <summary>Repeats a run every interval while the duration lasts (zero: no repetition).</summary>
        [XmlIgnore]
        public TimeSpan RepetitionInterval { get; set; }

        [XmlIgnore]
        public TimeSpan RepetitionDuration { get; set; }

        public long RepetitionIntervalTicks { get { return RepetitionInterval.Ticks; } set { RepetitionInterval = new TimeSpan(value); } }

        public long RepetitionDurationTicks { get { return RepetitionDuration.Ticks; } set { RepetitionDuration = new TimeSpan(value); } }

        /// <summary>Whether runs start on this day.</summary>
        protected abstract bool RunsOn(DateTime day);

        /// <summary>The first run strictly after the given time, or null when none comes within a year.</summary>
        public virtual DateTime? GetNextRunTime(DateTime after)
        {
            if (!Enabled)
            {
                return null;
            }
            TimeSpan span = RepetitionInterval > TimeSpan.Zero ? RepetitionDuration : TimeSpan.Zero;
            DateTime day = after.Date.AddDays(-Math.Ceiling(span.TotalDays));
            if (day < StartBoundary.Date)
            {
                day = StartBoundary.Date;
            }
            for (int i = 0; i < 400; i++, day = day.AddDays(1))
            {
                if (!RunsOn(day))
                {
                    continue;
                }
                DateTime first = day + StartBoundary.TimeOfDay;
                if (first > after)
                {
                    return first;
                }
                if (RepetitionInterval > TimeSpan.Zero)
                {
                    long steps = (after - first).Ticks / RepetitionInterval.Ticks + 1;
                    DateTime next = first + TimeSpan.FromTicks(steps * RepetitionInterval.Ticks);
                    if (next - first < span)
                    {
                        return next;
                    }
                }
            }
            return null;
        }
    }

    public class DailyTrigger : Trigger
    {
        public DailyTrigger()
        {
            DaysInterval = 1;
        }

        public short DaysInterval { get; set; }

        protected override bool RunsOn(DateTime day)
        {
            return (day - StartBoundary.Date).Days % Math.Max((short)1, DaysInterval) == 0;
        }
    }

    public class WeeklyTrigger : Trigger
    {
        public WeeklyTrigger()
        {
            WeeksInterval = 1;
        }

        public short WeeksInterval { get; set; }

        /// <summary>Bit (1 &lt;&lt; (int)DayOfWeek) for each day: Sunday = 1 ... Saturday = 64.</summary>
        public int DaysOfWeek { get; set; }

        protected override bool RunsOn(DateTime day)
        {
            DateTime firstWeek = StartBoundary.Date.AddDays(-(int)StartBoundary.DayOfWeek);
            int week = (day - firstWeek).Days / 7;
            return week % Math.Max((short)1, WeeksInterval) == 0 && (DaysOfWeek & (1 << (int)day.DayOfWeek)) != 0;
        }
    }

    public class MonthlyTrigger : Trigger
    {
        public MonthlyTrigger()
        {
            DaysOfMonth = new List<int>();
        }

        /// <summary>Days of the month (1..31).</summary>
        public List<int> DaysOfMonth { get; set; }

        protected override bool RunsOn(DateTime day)
        {
            return DaysOfMonth.Contains(day.Day);
        }
    }

    public class MonthlyDOWTrigger : Trigger
    {
        public const int LastWeek = 5;

        public DayOfWeek DayOfWeek { get; set; }

        /// <summary>1..4, or LastWeek.</summary>
        public int WeekOfMonth { get; set; }

        protected override bool RunsOn(DateTime day)
        {
            if (day.DayOfWeek != DayOfWeek)
            {
                return false;
            }
            if (WeekOfMonth == LastWeek)
            {
                return day.AddDays(7).Month != day.Month;
            }
            return (day.Day - 1) / 7 + 1 == WeekOfMonth;
        }
    }

    /// <summary>
    /// Due when the machine has been idle for the given time. The stand-in cannot see the user's
    /// activity: it never reports the machine idle, so this trigger does not fire here.
    /// </summary>
    public class IdleTrigger : Trigger
    {
        public int IdleMinutes { get; set; }

        protected override bool RunsOn(DateTime day)
        {
            return false;
        }

        public override DateTime? GetNextRunTime(DateTime after)
        {
            return null;
        }
    }
}
