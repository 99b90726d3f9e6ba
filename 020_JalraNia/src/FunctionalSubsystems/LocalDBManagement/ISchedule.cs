/*
 * Answers whether synchronizing is allowed at a given time.
 */
using System;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    public interface ISchedule
    {
        bool CanSynchronize(DateTime time);
    }
}
