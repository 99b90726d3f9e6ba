// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// BACKUP DATABASE on a stand-in server. A full backup copies the database file's bytes into a
// backup set on the device and becomes the differential base (unless CopyOnly). A differential
// backup (Incremental) writes the 64 KB extents changed since that base, with LSNs that chain to
// it; without a base it fails with SQL Server's error 3035, which 011 maps to MissingFullBackupException.
// Every backup moves the database's LSN on, so later backups have higher LSNs.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    public sealed class Backup : BackupRestoreBase
    {
        const string Statement = "BACKUP DATABASE";

        public Backup()
        {
            Action = BackupActionType.Database;
            LogTruncation = BackupTruncateLogType.Truncate;
        }

        public BackupActionType Action { get; set; }

        public string BackupSetName { get; set; }

        public string BackupSetDescription { get; set; }

        /// <summary>True for a differential backup.</summary>
        public bool Incremental { get; set; }

        /// <summary>A copy-only full backup leaves the differential base as it was.</summary>
        public bool CopyOnly { get; set; }

        /// <summary>True writes the set on fresh media; false appends it after the sets on the device.</summary>
        public bool Initialize { get; set; }

        /// <summary>Counts for log backups, which the stand-in does not make.</summary>
        public BackupTruncateLogType LogTruncation { get; set; }

        public void SqlBackup(Server srv)
        {
            if (srv == null)
                throw new ArgumentNullException("srv");
            try
            {
                StandInInstance instance = srv.Open();
                if (Action != BackupActionType.Database)
                    throw new SmoException("The SQL Server stand-in backs up whole databases only (BackupActionType.Database).");
                string path = DevicePath(instance);
                StandInDatabase database = instance.FindDatabase(Database);
                if (database == null)
                    throw StandInSqlError.Terminating(911, string.Format("Database '{0}' does not exist. Make sure that the name is entered correctly.", Database), Statement);
                instance.Demand(srv.ConnectionContext, StandInSqlError.Terminating(262,
                    string.Format("BACKUP DATABASE permission denied in database '{0}'.", database.Name), Statement));
                if (database.Restoring)
                    throw StandInSqlError.Terminating(927, string.Format("Database '{0}' cannot be opened. It is in the middle of a restore.", database.Name), Statement);
                bool differential = Incremental;
                if (differential && !database.HasDifferentialBase)
                    throw StandInSqlError.Terminating(3035, string.Format(
                        "Cannot perform a differential backup for database \"{0}\", because a current database backup does not exist. "
                        + "Perform a full database backup by reissuing BACKUP DATABASE, omitting the WITH DIFFERENTIAL option.", database.Name), Statement);
                bool copyOnly = CopyOnly && !differential;
                WriteSet(srv, instance, database, path, differential, copyOnly);
            }
            catch (Exception e) when (!(e is FailedOperationException))
            {
                throw FailedOperationException.For("Backup", srv, e);
            }
        }

        void WriteSet(Server srv, StandInInstance instance, StandInDatabase database, string path, bool differential, bool copyOnly)
        {
            List<byte[]> baseMap = differential ? instance.ReadExtentMap(database) : null;
            var map = new List<byte[]>();
            DateTime start = DateTime.Now;
            decimal firstLsn = database.NextLsn();
            decimal checkpointLsn = firstLsn;
            decimal lastLsn = database.NextLsn();
            Guid backupSetGuid = Guid.NewGuid();
            Action<long, long> progress = Progress();
            List<KeyValuePair<string, string>> header = null;

            using (var source = new FileStream(database.PhysicalPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                StandInMedia.Write(path, Initialize, Statement,
                    payload =>
                    {
                        if (differential)
                            StandInMedia.WriteDifferential(payload, source, baseMap, progress);
                        else
                            StandInMedia.WriteFull(payload, source, map, progress);
                    },
                    (position, length) => header = new List<KeyValuePair<string, string>>
                    {
                        Pair("BackupName", BackupSetName),
                        Pair("BackupDescription", BackupSetDescription),
                        Pair("BackupType", StandInText.Int(differential ? StandInBackupSet.Differential : StandInBackupSet.Full)),
                        Pair("Position", StandInText.Int(position)),
                        Pair("UserName", srv.ConnectionContext.LoginSecure ? Environment.UserDomainName + "\\" + Environment.UserName : srv.ConnectionContext.Login),
                        Pair("ServerName", instance.Name),
                        Pair("MachineName", instance.Host),
                        Pair("DatabaseName", database.Name),
                        Pair("DatabaseCreationDate", StandInText.Date(database.CreateDate)),
                        Pair("BackupSize", StandInText.Int(length)),
                        Pair("FirstLSN", StandInText.Lsn(firstLsn)),
                        Pair("LastLSN", StandInText.Lsn(lastLsn)),
                        Pair("CheckpointLSN", StandInText.Lsn(checkpointLsn)),
                        Pair("DatabaseBackupLSN", StandInText.Lsn(differential ? database.DiffBaseLsn : database.LastFullCheckpointLsn)),
                        Pair("BackupStartDate", StandInText.Date(start)),
                        Pair("BackupFinishDate", StandInText.Date(DateTime.Now)),
                        Pair("SoftwareVersionMajor", StandInText.Int(StandInInstance.EngineVersion.Major)),
                        Pair("SoftwareVersionMinor", StandInText.Int(StandInInstance.EngineVersion.Minor)),
                        Pair("SoftwareVersionBuild", StandInText.Int(StandInInstance.EngineVersion.Build)),
                        Pair("RecoveryForkID", database.RecoveryForkGuid.ToString()),
                        Pair("FamilyGUID", database.FamilyGuid.ToString()),
                        Pair("IsCopyOnly", copyOnly.ToString()),
                        Pair("DifferentialBaseLSN", differential ? StandInText.Lsn(database.DiffBaseLsn) : string.Empty),
                        Pair("DifferentialBaseGUID", differential ? database.DiffBaseGuid.ToString() : string.Empty),
                        Pair("BackupSetGUID", backupSetGuid.ToString()),
                        Pair("LogicalName", database.LogicalName),
                        Pair("PhysicalName", database.PhysicalPath),
                        Pair("DatabaseSize", StandInText.Int(source.Position)),
                    });
            }
            progress(1, 1);

            if (differential)
                database.LastDifferentialBackupDate = start;
            else
            {
                database.LastBackupDate = start;
                if (!copyOnly)
                {
                    database.LastFullCheckpointLsn = checkpointLsn;
                    database.DiffBaseLsn = checkpointLsn;
                    database.DiffBaseGuid = backupSetGuid;
                    instance.WriteExtentMap(database, map);
                }
            }
            instance.Save(database);
            instance.AppendBackupHistory(database, header);
        }

        static KeyValuePair<string, string> Pair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value ?? string.Empty);
        }
    }

    public enum BackupActionType
    {
        Database = 0,
        Files = 1,
        Log = 2,
    }

    public enum BackupTruncateLogType
    {
        TruncateOnly = 0,
        NoTruncate = 1,
        Truncate = 2,
    }
}
