/*
 * Base for packages whose payload starts with a schedule name. The reading constructor takes it as
 * an Int32-length-prefixed UTF-8 string and GetRawPackage writes it back. Subclasses append their
 * own fields after the name.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UserAccount
{
    public abstract class ScheduleRelatedPackage : DataPackage
    {
        private string scheduleName;

        public ScheduleRelatedPackage(PackageTypes type, RawPackage package) : base(type)
        {
            ThrowIfPackageTypeDiffers(package);

            // This must remain the first read, because subclasses read their fields after it.
            this.scheduleName = package.ReadString();
        }

        public ScheduleRelatedPackage(PackageTypes type, string scheduleName) : base(type)
        {
            this.scheduleName = scheduleName;
        }

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteString(ScheduleName);
            return package;
        }

        public string ScheduleName => scheduleName;
    }
}
