// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// A database of a stand-in server: a file, with what SQL Server keeps about it (state, dates,
// backup history). Its properties are read when the Database is taken from Server.Databases.
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace Microsoft.SqlServer.Management.Smo
{
    public sealed class Database
    {
        static readonly string[] SystemDatabases = { "master", "model", "msdb", "tempdb" };

        readonly StandInDatabase info;

        internal Database(Server parent, StandInDatabase info)
        {
            Parent = parent;
            this.info = info;
        }

        public Server Parent { get; private set; }

        public string Name
        {
            get { return info.Name; }
        }

        public DatabaseStatus Status
        {
            get { return info.Restoring ? DatabaseStatus.Restoring : DatabaseStatus.Normal; }
        }

        /// <summary>False while the database is being restored (restored WITH NORECOVERY).</summary>
        public bool IsAccessible
        {
            get { return !info.Restoring; }
        }

        public bool IsSystemObject
        {
            get { return SystemDatabases.Contains(info.Name, StandInInstance.NameComparer); }
        }

        /// <summary>Megabytes, as SMO gives it.</summary>
        public double Size
        {
            get { return info.FileExists ? new FileInfo(info.PhysicalPath).Length / (1024.0 * 1024.0) : 0.0; }
        }

        public string PrimaryFilePath
        {
            get { return Path.GetDirectoryName(info.PhysicalPath); }
        }

        public DateTime CreateDate
        {
            get { return info.CreateDate; }
        }

        /// <summary>DateTime.MinValue when the database was never backed up in full.</summary>
        public DateTime LastBackupDate
        {
            get { return info.LastBackupDate; }
        }

        public DateTime LastDifferentialBackupDate
        {
            get { return info.LastDifferentialBackupDate; }
        }

        public RecoveryModel RecoveryModel
        {
            get { return RecoveryModel.Full; }
        }

        /// <summary>
        /// The database's backup history (msdb's backupset), oldest first: ID, Name, Description,
        /// BackupSetUuid, Position, DatabaseName, ServerName, BackupSetType (1 database,
        /// 2 differential), FirstLsn, LastLsn, CheckpointLsn, DatabaseBackupLsn, DifferentialBaseLsn,
        /// BackupStartDate, BackupFinishDate, IsCopyOnly.
        /// </summary>
        public DataTable EnumBackupSets()
        {
            var table = new DataTable("BackupSet");
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Description", typeof(string));
            table.Columns.Add("BackupSetUuid", typeof(Guid));
            table.Columns.Add("Position", typeof(int));
            table.Columns.Add("DatabaseName", typeof(string));
            table.Columns.Add("ServerName", typeof(string));
            table.Columns.Add("BackupSetType", typeof(int));
            table.Columns.Add("FirstLsn", typeof(decimal));
            table.Columns.Add("LastLsn", typeof(decimal));
            table.Columns.Add("CheckpointLsn", typeof(decimal));
            table.Columns.Add("DatabaseBackupLsn", typeof(decimal));
            table.Columns.Add("DifferentialBaseLsn", typeof(decimal));
            table.Columns.Add("BackupStartDate", typeof(DateTime));
            table.Columns.Add("BackupFinishDate", typeof(DateTime));
            table.Columns.Add("IsCopyOnly", typeof(bool));
            int id = 0;
            foreach (var set in Parent.Open().ReadBackupHistory(info.Name))
            {
                var row = new StandInBackupSet { Header = set };
                table.Rows.Add(
                    ++id,
                    row.Get("BackupName"),
                    row.Get("BackupDescription"),
                    row.Guid("BackupSetGUID"),
                    row.Position,
                    row.DatabaseName,
                    row.Get("ServerName"),
                    row.BackupType == StandInBackupSet.Differential ? 2 : 1,
                    row.Lsn("FirstLSN"),
                    row.Lsn("LastLSN"),
                    row.Lsn("CheckpointLSN"),
                    row.Lsn("DatabaseBackupLSN"),
                    string.IsNullOrEmpty(row.Get("DifferentialBaseLSN")) ? (object)DBNull.Value : row.Lsn("DifferentialBaseLSN"),
                    row.Date("BackupStartDate"),
                    row.Date("BackupFinishDate"),
                    row.Get("IsCopyOnly") == "True");
            }
            return table;
        }
    }

    [Flags]
    public enum DatabaseStatus
    {
        Normal = 1,
        Restoring = 2,
    }

    public enum RecoveryModel
    {
        Full = 1,
        BulkLogged = 2,
        Simple = 3,
    }
}
