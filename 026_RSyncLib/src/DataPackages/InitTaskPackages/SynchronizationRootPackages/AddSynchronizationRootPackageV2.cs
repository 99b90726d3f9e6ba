using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    /// <summary>
    /// Makes a remote folder a synchronization root. Body: the Int64 folder id, the SID, then the
    /// schedule name.
    /// </summary>
    public class AddSynchronizationRootPackageV2 : DataPackage
    {
        private readonly long fileId;
        private readonly string sid;
        private readonly string scheduleName;

        public AddSynchronizationRootPackageV2(RawPackage package) : base(PackageTypes.AddSynchronizationRootV2)
        {
            ThrowIfPackageTypeDiffers(package);

            fileId = package.ReadInt64();
            sid = package.ReadString();
            scheduleName = package.ReadString();
        }

        public AddSynchronizationRootPackageV2(long fileId, string sid, string scheduleName) : base(PackageTypes.AddSynchronizationRootV2)
        {
            this.fileId = fileId;
            this.sid = sid;
            this.scheduleName = scheduleName;
        }

        public long FileId => fileId;
        public string Sid => sid;
        public string ScheduleName => scheduleName;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(fileId);
            package.WriteString(sid);
            package.WriteString(scheduleName);
            return package;
        }
    }
}
