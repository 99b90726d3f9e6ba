using System;
using JalraNia.DataElements;

namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration
{
    /// <summary>
    /// Schedule of database backups: the hours in which backups may run and the shortest time
    /// between two backups. Built here rather than in CymeVel so that the contracts of JalraNia
    /// can name it without JalraNia referencing CymeVel.
    /// </summary>
    [Serializable]
    public class DBBackupScheduleData : BaseScheduleData
    {
        /// <summary>
        /// Id of the default database backup schedule.
        /// </summary>
        public static long DefaultId = 1;

        public DBBackupScheduleData(long id)
            : base(id, false)
        {
        }

        public TimeSpan MinimumIntervalBetweenBackups { get; set; }

        public override bool IsDefaultProfile
        {
            get { return ProfileId == DefaultId; }
        }

        /// <summary>
        /// The interval as it is stored in the database: a count of ticks.
        /// </summary>
        public static TimeSpan Int64ToInterval(long value)
        {
            return TimeSpan.FromTicks(value);
        }

        public override object Clone()
        {
            var copy = new DBBackupScheduleData(ProfileId);
            CopyTo(copy);
            return copy;
        }

        public override void CopyTo(ProfiledItem target)
        {
            base.CopyTo(target);
            var schedule = target as DBBackupScheduleData;
            if (schedule != null)
            {
                schedule.MinimumIntervalBetweenBackups = MinimumIntervalBetweenBackups;
            }
        }
    }
}
