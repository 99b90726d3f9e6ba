using System;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// A piece of file or summary data. Body: the bytes as a length-prefixed array.
    /// </summary>
    public class FileDataPackage : DataPackage
    {
        private readonly byte[] data;

        public FileDataPackage(RawPackage package) : base(PackageTypes.FileData)
        {
            ThrowIfPackageTypeDiffers(package);

            data = package.ReadBytesArray();
        }

        /// <summary>
        /// Copies length bytes of buffer from offset, so the caller may reuse the buffer.
        /// </summary>
        public FileDataPackage(byte[] buffer, int offset, int length) : base(PackageTypes.FileData)
        {
            data = new byte[length];
            Array.Copy(buffer, offset, data, 0, length);
        }

        public byte[] Data => data;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteBytesArray(data);
            return package;
        }
    }
}
