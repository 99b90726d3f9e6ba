/*
 * Base for packages that target one file. The payload is only the Int64 file id, and subclasses
 * fix the package type.
 */
using System;

namespace RSyncLib.DataPackages
{
    public abstract class SingleFileOperationPackage : DataPackage
    {
        private long fileId;

        public SingleFileOperationPackage(PackageTypes type, RawPackage package) : base(type)
        {
            ThrowIfPackageTypeDiffers(package);

            // Throws MalformedDataRecievedException if fewer than eight payload bytes remain.
            this.fileId = package.ReadInt64();
        }

        public SingleFileOperationPackage(PackageTypes type, long fileId) : base(type)
        {
            this.fileId = fileId;
        }

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(FileId);
            return package;
        }

        public long FileId => fileId;
    }
}
