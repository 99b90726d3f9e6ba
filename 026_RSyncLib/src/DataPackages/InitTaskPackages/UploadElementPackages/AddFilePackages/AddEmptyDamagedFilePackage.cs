using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.AddFilePackages
{
    /// <summary>
    /// Adds an empty placeholder for a file whose content could not be read. Body: the base fields
    /// (an unknown date, no attributes, encryption), then the Int64 parent id and the file name.
    /// </summary>
    public class AddEmptyDamagedFilePackage : UploadRequestPackage
    {
        private readonly long parentId;

        public AddEmptyDamagedFilePackage(RawPackage package) : base(PackageTypes.AddEmptyDamagedFile, package)
        {
            parentId = package.ReadInt64();
            FileName = package.ReadString();
        }

        public AddEmptyDamagedFilePackage(long parentId, string fileName, byte encryptionType)
            : base(PackageTypes.AddEmptyDamagedFile, fileName, DateTime.MinValue, 0, null, null, encryptionType, CompressionType.Uncompressed)
        {
            this.parentId = parentId;
        }

        public long ParentId => parentId;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteInt64(parentId);
            package.WriteString(FileName);
            return package;
        }
    }
}
