using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages
{
    /// <summary>
    /// Registers a new database backup; the server answers with the new backup id in a
    /// NumberValuePackage. Body: the user SID, server name, database name, the UInt32 limit of
    /// backups kept on the server, then the schedule name.
    /// </summary>
    public class SetUpNewDatabaseBackupPackageV2 : DataPackage
    {
        private readonly string sid;
        private readonly string serverName;
        private readonly string databaseName;
        private readonly uint maxBackupsAmount;
        private readonly string scheduleName;

        public SetUpNewDatabaseBackupPackageV2(RawPackage package) : base(PackageTypes.SetUpNewDatabaseBackupV2)
        {
            ThrowIfPackageTypeDiffers(package);

            sid = package.ReadString();
            serverName = package.ReadString();
            databaseName = package.ReadString();
            maxBackupsAmount = package.ReadUInt32();
            scheduleName = package.ReadString();
        }

        public SetUpNewDatabaseBackupPackageV2(string sid, string serverName, string databaseName, uint maxBackupsAmount, string scheduleName)
            : base(PackageTypes.SetUpNewDatabaseBackupV2)
        {
            this.sid = sid;
            this.serverName = serverName;
            this.databaseName = databaseName;
            this.maxBackupsAmount = maxBackupsAmount;
            this.scheduleName = scheduleName;
        }

        public string Sid => sid;
        public string ServerName => serverName;
        public string DatabaseName => databaseName;
        public uint MaxBackupsAmount => maxBackupsAmount;
        public string ScheduleName => scheduleName;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteString(sid);
            package.WriteString(serverName);
            package.WriteString(databaseName);
            package.WriteUInt32(maxBackupsAmount);
            package.WriteString(scheduleName);
            return package;
        }
    }
}
