/*
 * Visitor with one Visit overload for each of the five trigger classes, so a new trigger class
 * needs a new overload here.
 */
namespace JalraNia.TaskScheduler
{
    public interface ITriggerVisitor
    {
        void Visit(DailyTrigger trigger);

        void Visit(WeeklyTrigger trigger);

        void Visit(OnIdleTrigger trigger);

        void Visit(MonthlyTrigger trigger);

        void Visit(MonthlyDaysOfWeekTrigger trigger);
    }
}
