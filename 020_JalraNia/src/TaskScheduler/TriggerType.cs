/*
 * Trigger kinds numbered 0 to 4 in declaration order, with Daily first.
 */
namespace JalraNia.TaskScheduler
{
    public enum TriggerType
    {
        Daily = 0,
        Weekly,
        Monthly,
        OnIdle,
        MonthlyDaysOfWeek
    }

}
