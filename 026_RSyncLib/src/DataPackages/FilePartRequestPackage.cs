using System;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Asks for count bytes of the file being downloaded by parts, from position. Body: the Int64
    /// position, then the Int32 count.
    /// </summary>
    public class FilePartRequestPackage : DataPackage
    {
        private readonly long position;

        private readonly int count;

        public FilePartRequestPackage(RawPackage package) : base(PackageTypes.FilePartRequest)
        {
            ThrowIfPackageTypeDiffers(package);

            position = package.ReadInt64();
            count = package.ReadInt32();
        }

        public FilePartRequestPackage(long position, int count) : base(PackageTypes.FilePartRequest)
        {
            this.position = position;
            this.count = count;
        }

        public long Position => position;

        public int Count => count;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(position);
            package.WriteInt32(count);
            return package;
        }
    }
}
