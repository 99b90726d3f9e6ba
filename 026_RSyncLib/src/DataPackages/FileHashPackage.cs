using System;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// The server's hash of a stored file. Body: the hash as a string.
    /// </summary>
    public class FileHashPackage : DataPackage
    {
        private readonly string fileHash;

        public FileHashPackage(RawPackage package) : base(PackageTypes.FileHash)
        {
            ThrowIfPackageTypeDiffers(package);

            fileHash = package.ReadString();
        }

        public FileHashPackage(string fileHash) : base(PackageTypes.FileHash)
        {
            this.fileHash = fileHash;
        }

        public string FileHash => fileHash;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteString(fileHash);
            return package;
        }
    }
}
