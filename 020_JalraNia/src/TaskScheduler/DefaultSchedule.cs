/*
 * Default schedule kinds: Files is 0 and Database follows as 1.
 */
namespace JalraNia.TaskScheduler
{
    public enum DefaultSchedule
    {
        Files = 0,
        Database,
    }
}
