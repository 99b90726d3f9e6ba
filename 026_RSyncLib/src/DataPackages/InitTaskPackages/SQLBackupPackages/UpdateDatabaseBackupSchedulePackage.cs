using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages
{
    /// <summary>
    /// Gives a database backup task another schedule. Body: the Int64 database task id, then the schedule name.
    /// </summary>
    public class UpdateDatabaseBackupSchedulePackage : DataPackage
    {
        private readonly long dbTaskId;
        private readonly string scheduleName;

        public UpdateDatabaseBackupSchedulePackage(RawPackage package) : base(PackageTypes.UpdateDatabaseBackupSchedule)
        {
            ThrowIfPackageTypeDiffers(package);

            dbTaskId = package.ReadInt64();
            scheduleName = package.ReadString();
        }

        public UpdateDatabaseBackupSchedulePackage(long dbTaskId, string scheduleName) : base(PackageTypes.UpdateDatabaseBackupSchedule)
        {
            this.dbTaskId = dbTaskId;
            this.scheduleName = scheduleName;
        }

        public long DbTaskId => dbTaskId;
        public string ScheduleName => scheduleName;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(dbTaskId);
            package.WriteString(scheduleName);
            return package;
        }
    }
}
