using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Replaces the date, attributes and encryption of an existing directory. Body: the base
    /// fields (date, attributes, encryption), then the Int64 id of the directory.
    /// </summary>
    public class OverwriteDirectoryPackageV4 : UploadRequestPackage
    {
        private readonly long fileId;

        public OverwriteDirectoryPackageV4(RawPackage package) : base(PackageTypes.OverwriteDirectoryPackageV4, package)
        {
            fileId = package.ReadInt64();
        }

        public OverwriteDirectoryPackageV4(long fileId, DateTime lastLocalModificationDate, byte attributes, byte encryptionType)
            : base(PackageTypes.OverwriteDirectoryPackageV4, null, lastLocalModificationDate, attributes, null, null, encryptionType, CompressionType.Uncompressed)
        {
            this.fileId = fileId;
        }

        public long FileId => fileId;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteInt64(fileId);
            return package;
        }
    }
}
