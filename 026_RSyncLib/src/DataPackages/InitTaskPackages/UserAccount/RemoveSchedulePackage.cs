/*
 * Fixes the package type to RemoveSchedule, so the payload is only the schedule name string.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.UserAccount
{
    public class RemoveSchedulePackage : ScheduleRelatedPackage
    {
        public RemoveSchedulePackage(RawPackage package) : base(PackageTypes.RemoveSchedule, package)
        {
        }

        public RemoveSchedulePackage(string scheduleName) : base(PackageTypes.RemoveSchedule, scheduleName)
        {
        }
    }
}
