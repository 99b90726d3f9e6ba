/*
 * Carries one Int64 under the DataSizePackage type. The payload is exactly eight bytes, read by
 * one constructor and written by GetRawPackage.
 */
using System;

namespace RSyncLib.DataPackages
{
    public class NumberValuePackage : DataPackage
    {
        private long dataSize;

        public NumberValuePackage(RawPackage package) : base(PackageTypes.DataSizePackage)
        {
            ThrowIfPackageTypeDiffers(package);

            // Throws MalformedDataRecievedException if fewer than eight payload bytes remain.
            dataSize = package.ReadInt64();
        }

        public NumberValuePackage(long val) : base(PackageTypes.DataSizePackage)
        {
            dataSize = val;
        }

        public long DataSize { get => dataSize; }

        internal override RawPackage GetRawPackage()
        {
            var rawTreeInfoPackage = new RawPackage((UInt16)PackageType);
            rawTreeInfoPackage.WriteInt64(DataSize);
            return rawTreeInfoPackage;
        }
    }
}
