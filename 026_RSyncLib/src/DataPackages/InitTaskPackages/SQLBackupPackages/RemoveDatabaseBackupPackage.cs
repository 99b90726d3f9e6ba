using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages
{
    /// <summary>
    /// Removes a database backup on the server. Body: the UInt64 backup id.
    /// </summary>
    public class RemoveDatabaseBackupPackage : DataPackage
    {
        private readonly ulong databaseBackupId;

        public RemoveDatabaseBackupPackage(RawPackage package) : base(PackageTypes.RemoveDatabaseBackup)
        {
            ThrowIfPackageTypeDiffers(package);

            databaseBackupId = package.ReadUInt64();
        }

        public RemoveDatabaseBackupPackage(ulong databaseBackupId) : base(PackageTypes.RemoveDatabaseBackup)
        {
            this.databaseBackupId = databaseBackupId;
        }

        public ulong DatabaseBackupId => databaseBackupId;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteUInt64((long)databaseBackupId);
            return package;
        }
    }
}
