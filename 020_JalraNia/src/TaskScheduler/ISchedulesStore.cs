/*
 * Minimal store contract that persists one schedule; the other store interfaces extend it.
 */
namespace JalraNia.TaskScheduler
{
    public interface ISchedulesStore
    {
        void Persist(Schedule schedule);
    }
}
