using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages
{
    /// <summary>
    /// Replaces the content of an existing file. Body: the base fields (date, attributes,
    /// encryption, compression), then the Int64 file id, the Int64 file size and the content type.
    /// </summary>
    public class OverwriteFilePackageV6 : UploadRequestPackage
    {
        private readonly long fileId;

        private readonly long fileSize;

        private readonly string contentType;

        public OverwriteFilePackageV6(RawPackage package) : base(PackageTypes.OverwriteFilePackageV6, package)
        {
            fileId = package.ReadInt64();
            fileSize = package.ReadInt64();
            contentType = package.ReadString();
        }

        public OverwriteFilePackageV6(long fileId, long fileSize, DateTime lastLocalModificationDate, byte attributes,
            string contentType, byte encryptionType, CompressionType compressionType)
            : base(PackageTypes.OverwriteFilePackageV6, null, lastLocalModificationDate, attributes, null, null, encryptionType, compressionType)
        {
            this.fileId = fileId;
            this.fileSize = fileSize;
            // A missing content type is sent as an empty string.
            this.contentType = contentType ?? string.Empty;
        }

        public long FileId => fileId;

        public long FileSize => fileSize;

        public string ContentType => contentType;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteInt64(fileId);
            package.WriteInt64(fileSize);
            package.WriteString(contentType);
            return package;
        }
    }
}
