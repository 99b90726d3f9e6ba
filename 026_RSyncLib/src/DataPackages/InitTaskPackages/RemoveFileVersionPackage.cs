using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Removes one earlier version of a file. Body: the Int64 file id, then the Int64 version id.
    /// </summary>
    public class RemoveFileVersionPackage : DataPackage
    {
        private readonly long fileId;
        private readonly long versionId;

        public RemoveFileVersionPackage(RawPackage package) : base(PackageTypes.RemoveFileVersion)
        {
            ThrowIfPackageTypeDiffers(package);

            fileId = package.ReadInt64();
            versionId = package.ReadInt64();
        }

        public RemoveFileVersionPackage(long fileId, long versionId) : base(PackageTypes.RemoveFileVersion)
        {
            this.fileId = fileId;
            this.versionId = versionId;
        }

        public long FileId => fileId;
        public long VersionId => versionId;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(fileId);
            package.WriteInt64(versionId);
            return package;
        }
    }
}
