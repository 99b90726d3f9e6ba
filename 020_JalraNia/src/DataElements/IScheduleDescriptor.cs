/*
 * A profiled item that also reports its schedule type.
 */
using JalraNia.TaskScheduler;

namespace JalraNia.DataElements
{
    public interface IScheduleDescriptor : IProfiledItem
    {
        ScheduleType Type { get; }
    }
}
