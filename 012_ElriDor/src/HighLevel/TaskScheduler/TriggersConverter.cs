using System;
using System.Collections.Generic;
using JalraNia.TaskScheduler;
using JalraNia.TaskScheduler.Enums;
using Host = WindowsTaskScheduler;

namespace IBardHighLevel.TaskScheduler
{
    /// <summary>
    /// Turns a trigger of a schedule into the task the operating system's scheduler keeps: the
    /// trigger's rule (days, weeks, days of the month, idle), its start time and its repetition,
    /// and the command the task runs.
    /// </summary>
    public class TriggersConverter : ITriggerVisitor
    {
        private readonly TriggerNamingService _namingService;
        private Host.Trigger _converted;

        public TriggersConverter(TriggerNamingService namingService)
        {
            _namingService = namingService;
        }

        public string GetTaskName(Trigger trigger)
        {
            return _namingService.GetTaskName(trigger.Id.GetValueOrDefault());
        }

        public Host.TaskDefinition ToTaskDefinition(Trigger trigger, string program, string arguments)
        {
            var definition = new Host.TaskDefinition { Path = program, Arguments = arguments, Description = trigger.Name };
            definition.Triggers.Add(Convert(trigger));
            return definition;
        }

        public Host.Trigger Convert(Trigger trigger)
        {
            _converted = null;
            trigger.Accept(this);
            Host.Trigger result = _converted;
            DateTime firstDay = trigger.FirstRunTime != default(DateTime) ? trigger.FirstRunTime.Date : DateTime.Today;
            var scheduleTrigger = trigger as ScheduleTrigger;
            result.StartBoundary = firstDay + (scheduleTrigger != null ? scheduleTrigger.BeginTime : TimeSpan.Zero);
            if (trigger.RepeatInterval != null && trigger.RepeatInterval.Enabled)
            {
                result.RepetitionInterval = trigger.RepeatInterval.RepeatSpan;
                result.RepetitionDuration = trigger.RepeatInterval.DurationSpan;
            }
            return result;
        }

        public void Visit(DailyTrigger trigger)
        {
            _converted = new Host.DailyTrigger { DaysInterval = trigger.DaysInterval };
        }

        public void Visit(WeeklyTrigger trigger)
        {
            _converted = new Host.WeeklyTrigger { WeeksInterval = trigger.WeeksInterval, DaysOfWeek = (int)(trigger.WeekDays & DaysOfTheWeek.All) };
        }

        public void Visit(OnIdleTrigger trigger)
        {
            _converted = new Host.IdleTrigger { IdleMinutes = (int)trigger.IdleTime };
        }

        public void Visit(MonthlyTrigger trigger)
        {
            var days = new List<int>();
            if (trigger.DaysOfMonth != null)
            {
                for (int i = 0; i < trigger.DaysOfMonth.Length; i++)
                {
                    if (trigger.DaysOfMonth[i])
                    {
                        days.Add(i + 1);
                    }
                }
            }
            _converted = new Host.MonthlyTrigger { DaysOfMonth = days };
        }

        public void Visit(MonthlyDaysOfWeekTrigger trigger)
        {
            _converted = new Host.MonthlyDOWTrigger
                             {
                                 DayOfWeek = trigger.WeekDay,
                                 WeekOfMonth = trigger.WeekOfMonth == WeekOfTheMonth.LastWeek ? Host.MonthlyDOWTrigger.LastWeek : (int)trigger.WeekOfMonth
                             };
        }
    }
}
