/*
 * Describes a schedule as a serializable profiled item that holds a profile ID, a schedule type
 * and a name, and it can be built from a Schedule. Every type except Custom counts as a default
 * profile. Each descriptor reports itself as named and not own, and UserFriendlyName returns Name.
 */
using System;
using JalraNia;
using JalraNia.TaskScheduler;

namespace JalraNia.DataElements
{
    [Serializable]
    public class ScheduleDescriptor : IScheduleDescriptor, IProfiledItem
    {
        public ScheduleDescriptor(long id, ScheduleType type, string name)
        {
            ProfileId = id;
            Type = type;
            Name = name;
        }

        public ScheduleDescriptor(Schedule schedule)
            : this (schedule.ProfileId, schedule.Type, schedule.Name)
        { }

        public bool IsDefaultProfile
        {
            get { return Type != ScheduleType.Custom; }
        }

        public bool IsNamedProfile { get { return true; } }

        public string Name { get; set; }

        public string UserFriendlyName { get { return Name; } }

        public long ProfileId { get; set; }

        public bool IsOwn { get { return false; } }

        public ScheduleType Type { get; private set; }
    }
}
