using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Adds a directory under a parent directory. Body: the base fields (date, attributes,
    /// encryption), then the Int64 parent id and the directory name.
    /// </summary>
    public class AddDirectoryPackageV4 : UploadRequestPackage
    {
        private readonly long parentId;

        public AddDirectoryPackageV4(RawPackage package) : base(PackageTypes.AddDirectoryPackageV4, package)
        {
            parentId = package.ReadInt64();
            FileName = package.ReadString();
        }

        public AddDirectoryPackageV4(long parentId, string name, DateTime lastLocalModificationDate, byte attributes, byte encryptionType)
            : base(PackageTypes.AddDirectoryPackageV4, name, lastLocalModificationDate, attributes, null, null, encryptionType, CompressionType.Uncompressed)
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
