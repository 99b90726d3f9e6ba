/*
 * Value type describing one backup file: its path, backup type, start time, and a comment that the
 * constructor starts as an empty string.
 */
namespace CymeVel.SQLServerDatabaseBackup
{
    using System;
    using JalraNia.FunctionalSubsystems.DatabaseBackup;

    public struct BackupInformationData
    {
        public string PathToFile;

        public DBBackupType Type;

        public string BackupComment;

        public DateTime BackupStartDate;

        public BackupInformationData(string path, DBBackupType type, DateTime startDate)
        {
            PathToFile = path;
            Type = type;
            BackupComment = string.Empty;
            BackupStartDate = startDate;
        }
    }
}
