using System;
using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;
using JalraNia.DataElements;
using JalraNia.TaskScheduler;
using JalraNia.TaskScheduler.Enums;
using Xunit;

namespace Tests.Schedules
{
    public class ScheduleTests
    {
        [Fact]
        public void WeekGridAllowsOnlyTheHoursSetForTheirDay()
        {
            var schedule = new DBBackupScheduleData(5);
            schedule[22, DayOfWeek.Monday] = true;

            Assert.True(schedule[22, DayOfWeek.Monday]);
            Assert.False(schedule[22, DayOfWeek.Tuesday]);
            Assert.False(schedule[21, DayOfWeek.Monday]);
            Assert.Throws<ArgumentOutOfRangeException>(() => schedule[24, DayOfWeek.Monday]);

            schedule.SetAllToValue(true);
            Assert.True(schedule[0, DayOfWeek.Sunday] && schedule[23, DayOfWeek.Saturday]);
        }

        [Fact]
        public void WeekGridSurvivesTheByteArrayTheDatabaseStores()
        {
            var stored = new DBBackupScheduleData(5);
            stored[3, DayOfWeek.Sunday] = true;
            stored[23, DayOfWeek.Saturday] = true;

            byte[] bytes = ScheduleToByteArrayConverter.ToArray(stored);
            var read = new DBBackupScheduleData(-1);
            ScheduleToByteArrayConverter.FromArray(bytes, read);

            Assert.Equal(7 * 24, bytes.Length);
            Assert.True(read[3, DayOfWeek.Sunday] && read[23, DayOfWeek.Saturday]);
            Assert.False(read[3, DayOfWeek.Monday]);
            Assert.Throws<ArgumentException>(() => ScheduleToByteArrayConverter.FromArray(new byte[10], read));
        }

        [Fact]
        public void DefaultFilesScheduleRunsDailyEveryQuarterHourAndClonesDeeply()
        {
            Schedule schedule = Schedule.GetDefaultFilesSchedule();

            var trigger = Assert.IsType<DailyTrigger>(Assert.Single(schedule.Triggers));
            Assert.Equal(ScheduleType.FileBackupDefault, schedule.Type);
            Assert.True(schedule.IsDefaultProfile);
            Assert.Equal(1, trigger.DaysInterval);
            Assert.Equal(TimeSpan.Zero, trigger.BeginTime);
            Assert.True(trigger.RepeatInterval.Enabled);
            Assert.Equal(TimeSpan.FromMinutes(15), trigger.RepeatInterval.RepeatSpan);
            Assert.Equal(TimeSpan.FromHours(24), trigger.RepeatInterval.DurationSpan);

            var copy = (Schedule)schedule.Clone();
            Assert.NotSame(trigger, copy.Triggers[0]);
            Assert.Equal(trigger, copy.Triggers[0]);
        }

        [Fact]
        public void DefaultDatabaseScheduleStartsOnceADayOnAFiveMinuteMark()
        {
            Schedule schedule = Schedule.GetDefaultDBSchedule();

            var trigger = Assert.IsType<DailyTrigger>(Assert.Single(schedule.Triggers));
            Assert.Equal(ScheduleType.DatabaseBackupDefault, schedule.Type);
            Assert.Equal(0, trigger.BeginTime.Minutes % 5);
            Assert.InRange(trigger.BeginTime.Hours, 0, 23);
        }

        [Fact]
        public void EachTriggerTypeComparesItsOwnSettings()
        {
            var window = new RepeatInterval { RepeatSpan = TimeSpan.FromHours(1), DurationSpan = TimeSpan.FromHours(8) };
            Trigger[] triggers =
            {
                new DailyTrigger { RepeatInterval = window, BeginTime = TimeSpan.FromHours(2), DaysInterval = 2 },
                new WeeklyTrigger { RepeatInterval = window, BeginTime = TimeSpan.FromHours(2), WeeksInterval = 1, WeekDays = DaysOfTheWeek.Monday | DaysOfTheWeek.Friday },
                new MonthlyTrigger { RepeatInterval = window, BeginTime = TimeSpan.FromHours(2), DaysOfMonth = new bool[31] },
                new MonthlyDaysOfWeekTrigger { RepeatInterval = window, BeginTime = TimeSpan.FromHours(2), WeekDay = DayOfWeek.Sunday, WeekOfMonth = WeekOfTheMonth.LastWeek },
                new OnIdleTrigger { RepeatInterval = window, IdleTime = 10 },
            };

            foreach (Trigger trigger in triggers)
            {
                Trigger copy = trigger.CloneTrigger();
                Assert.NotSame(trigger, copy);
                Assert.Equal(trigger.Type, copy.Type);
                Assert.Equal(trigger, copy);
            }

            Assert.NotEqual(triggers[0], new DailyTrigger { RepeatInterval = window, BeginTime = TimeSpan.FromHours(3), DaysInterval = 2 });
            Assert.NotEqual(triggers[1], new WeeklyTrigger { RepeatInterval = window, BeginTime = TimeSpan.FromHours(2), WeeksInterval = 1, WeekDays = DaysOfTheWeek.Monday });
            Assert.NotEqual(triggers[4], new OnIdleTrigger { RepeatInterval = window, IdleTime = 11 });

            var weekly = new WeeklyTrigger();
            weekly.IncludeDay(DayOfWeek.Wednesday);
            Assert.True(weekly.IsWednesdayIncluded);
            Assert.False(weekly.IsAllDaysIncluded);
        }
    }
}
