using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    /// <summary>
    /// Gives a synchronization root another schedule. Body: the Int64 file task id, then the schedule name.
    /// </summary>
    public class UpdateSynchronizationRootPackage : DataPackage
    {
        private readonly long fileTaskId;
        private readonly string scheduleName;

        public UpdateSynchronizationRootPackage(RawPackage package) : base(PackageTypes.UpdateSynchronizationRoot)
        {
            ThrowIfPackageTypeDiffers(package);

            fileTaskId = package.ReadInt64();
            scheduleName = package.ReadString();
        }

        public UpdateSynchronizationRootPackage(long fileTaskId, string scheduleName) : base(PackageTypes.UpdateSynchronizationRoot)
        {
            this.fileTaskId = fileTaskId;
            this.scheduleName = scheduleName;
        }

        public long FileTaskId => fileTaskId;
        public string ScheduleName => scheduleName;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(fileTaskId);
            package.WriteString(scheduleName);
            return package;
        }
    }
}
