using System;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Base of the packages that carry file bytes in a delta transfer. Body: the data as a
    /// length-prefixed byte array; derived packages append their own fields after it.
    /// </summary>
    public abstract class BaseFileChunkPackage : DataPackage
    {
        private readonly byte[] data;

        protected BaseFileChunkPackage(PackageTypes type, RawPackage package) : base(type)
        {
            ThrowIfPackageTypeDiffers(package);

            data = package.ReadBytesArray();
        }

        protected BaseFileChunkPackage(PackageTypes type, byte[] data) : base(type)
        {
            this.data = data;
        }

        public byte[] Data => data;

        protected RawPackage GetBaseRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteBytesArray(data);
            return package;
        }
    }
}
