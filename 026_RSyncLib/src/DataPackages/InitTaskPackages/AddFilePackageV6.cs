using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Adds a file under a parent directory. Body: the base fields (date, attributes, encryption,
    /// compression), then the Int64 parent id, the file name, the Int64 file size and the content
    /// type.
    /// </summary>
    public class AddFilePackageV6 : UploadRequestPackage
    {
        private readonly long parentId;

        private readonly long fileSize;

        private readonly string contentType;

        public AddFilePackageV6(RawPackage package) : base(PackageTypes.AddFilePackageV6, package)
        {
            parentId = package.ReadInt64();
            FileName = package.ReadString();
            fileSize = package.ReadInt64();
            contentType = package.ReadString();
        }

        public AddFilePackageV6(long parentId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType, CompressionType compressionType)
            : base(PackageTypes.AddFilePackageV6, fileName, lastLocalModificationDate, attributes, null, null, encryptionType, compressionType)
        {
            this.parentId = parentId;
            this.fileSize = fileSize;
            // A missing content type is sent as an empty string.
            this.contentType = contentType ?? string.Empty;
        }

        public long ParentId => parentId;

        public long FileSize => fileSize;

        public string ContentType => contentType;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteInt64(parentId);
            package.WriteString(FileName);
            package.WriteInt64(fileSize);
            package.WriteString(contentType);
            return package;
        }
    }
}
