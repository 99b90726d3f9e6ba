using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.AddFilePackages
{
    /// <summary>
    /// Adds a database backup file and ties it to its backup record. Body: the base fields (date,
    /// attributes, encryption), then the Int64 parent id, the file name, the Int64 file size, the
    /// content type, the Int64 backup record id, the backup type byte and the backup hash.
    /// </summary>
    public class AddDatabaseBackupFilePackage : UploadRequestPackage
    {
        /// <summary>
        /// Incremental is the older name of the differential backup and has its value.
        /// </summary>
        public enum DatabaseBackupType : byte
        {
            Full = 0,
            Diff = 1,
            Incremental = Diff,
        }

        private readonly long parentId;

        private readonly long fileSize;

        private readonly string contentType;

        private readonly long backupInfoId;

        private readonly DatabaseBackupType backupType;

        private readonly string backupHash;

        public AddDatabaseBackupFilePackage(RawPackage package) : base(PackageTypes.AddDatabaseBackupFile, package)
        {
            parentId = package.ReadInt64();
            FileName = package.ReadString();
            fileSize = package.ReadInt64();
            contentType = package.ReadString();
            backupInfoId = package.ReadInt64();
            backupType = (DatabaseBackupType)package.ReadByte();
            backupHash = package.ReadString();
        }

        public AddDatabaseBackupFilePackage(long parentId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType, long backupInfoId, DatabaseBackupType backupType, string backupHash)
            : base(PackageTypes.AddDatabaseBackupFile, fileName, lastLocalModificationDate, attributes, null, null, encryptionType, CompressionType.Uncompressed)
        {
            this.parentId = parentId;
            this.fileSize = fileSize;
            // A missing content type is sent as an empty string.
            this.contentType = contentType ?? string.Empty;
            this.backupInfoId = backupInfoId;
            this.backupType = backupType;
            this.backupHash = backupHash;
        }

        public long ParentId => parentId;

        public long FileSize => fileSize;

        public string ContentType => contentType;

        public long BackupInfoId => backupInfoId;

        public DatabaseBackupType BackupType => backupType;

        public string BackupHash => backupHash;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteInt64(parentId);
            package.WriteString(FileName);
            package.WriteInt64(fileSize);
            package.WriteString(contentType);
            package.WriteInt64(backupInfoId);
            package.WriteByte((byte)backupType);
            package.WriteString(backupHash);
            return package;
        }
    }
}
