using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages
{
    /// <summary>
    /// Sets a new limit of backups kept on the server for a database backup. Body: the UInt64
    /// backup id, then the UInt32 limit.
    /// </summary>
    public class UpdateDatabaseBackupPackage : DataPackage
    {
        private readonly ulong databaseBackupId;
        private readonly uint maxBackupLimit;

        public UpdateDatabaseBackupPackage(RawPackage package) : base(PackageTypes.UpdateDatabaseBackup)
        {
            ThrowIfPackageTypeDiffers(package);

            databaseBackupId = package.ReadUInt64();
            maxBackupLimit = package.ReadUInt32();
        }

        public UpdateDatabaseBackupPackage(ulong databaseBackupId, uint maxBackupLimit) : base(PackageTypes.UpdateDatabaseBackup)
        {
            this.databaseBackupId = databaseBackupId;
            this.maxBackupLimit = maxBackupLimit;
        }

        public ulong DatabaseBackupId => databaseBackupId;
        public uint MaxBackupLimit => maxBackupLimit;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteUInt64((long)databaseBackupId);
            package.WriteUInt32(maxBackupLimit);
            return package;
        }
    }
}
