// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// RESTORE on a stand-in server. ReadBackupHeader and ReadFileList give the columns of RESTORE
// HEADERONLY and FILELISTONLY in SQL Server's order (025 reads them by ordinal). SqlRestore of a
// full backup writes the bytes back as the database file (where RelocateFiles says, else over the
// existing database, else where the backup says) and makes it the differential base; NoRecovery
// leaves the database restoring, ready for a differential one, which applies only on top of the
// full backup it was made from. ReplaceDatabase is needed to overwrite another database.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Microsoft.SqlServer.Management.Smo
{
    public sealed class Restore : BackupRestoreBase
    {
        public Restore()
        {
            Action = RestoreActionType.Database;
            RelocateFiles = new List<RelocateFile>();
        }

        public RestoreActionType Action { get; set; }

        /// <summary>Leaves the database restoring, so that a differential backup can follow.</summary>
        public bool NoRecovery { get; set; }

        /// <summary>Overwrites an existing database (RESTORE ... WITH REPLACE).</summary>
        public bool ReplaceDatabase { get; set; }

        /// <summary>Where to put the backup's files, by logical name (WITH MOVE).</summary>
        public List<RelocateFile> RelocateFiles { get; private set; }

        /// <summary>Position of the backup set on the device; 0 means the first.</summary>
        public int FileNumber { get; set; }

        /// <summary>RESTORE HEADERONLY: one row per backup set on the device.</summary>
        public DataTable ReadBackupHeader(Server srv)
        {
            const string statement = "RESTORE HEADERONLY";
            try
            {
                StandInInstance instance = srv.Open();
                string path = DevicePath(instance);
                instance.Demand(srv.ConnectionContext, CreateDenied(statement), "dbcreator");
                var table = HeaderTable();
                foreach (StandInBackupSet set in StandInMedia.ReadSets(path, statement))
                    table.Rows.Add(HeaderRow(set));
                return table;
            }
            catch (Exception e) when (!(e is FailedOperationException))
            {
                throw FailedOperationException.For("Read Backup Header", srv, e);
            }
        }

        /// <summary>RESTORE FILELISTONLY of the set at FileNumber: the database's data file.</summary>
        public DataTable ReadFileList(Server srv)
        {
            const string statement = "RESTORE FILELIST";
            try
            {
                StandInInstance instance = srv.Open();
                string path = DevicePath(instance);
                instance.Demand(srv.ConnectionContext, CreateDenied(statement), "dbcreator");
                StandInBackupSet set = StandInMedia.ReadSet(path, FileNumber, statement);
                var table = new DataTable("FileList");
                table.Columns.Add("LogicalName", typeof(string));
                table.Columns.Add("PhysicalName", typeof(string));
                table.Columns.Add("Type", typeof(string));
                table.Columns.Add("FileGroupName", typeof(string));
                table.Columns.Add("Size", typeof(decimal));
                table.Columns.Add("MaxSize", typeof(decimal));
                table.Columns.Add("FileId", typeof(long));
                table.Columns.Add("CreateLSN", typeof(decimal));
                table.Columns.Add("DropLSN", typeof(decimal));
                table.Columns.Add("UniqueId", typeof(Guid));
                table.Columns.Add("ReadOnlyLSN", typeof(decimal));
                table.Columns.Add("ReadWriteLSN", typeof(decimal));
                table.Columns.Add("BackupSizeInBytes", typeof(long));
                table.Columns.Add("SourceBlockSize", typeof(int));
                table.Columns.Add("FileGroupId", typeof(int));
                table.Columns.Add("LogGroupGUID", typeof(Guid));
                table.Columns.Add("DifferentialBaseLSN", typeof(decimal));
                table.Columns.Add("DifferentialBaseGUID", typeof(Guid));
                table.Columns.Add("IsReadOnly", typeof(bool));
                table.Columns.Add("IsPresent", typeof(bool));
                table.Columns.Add("TDEThumbprint", typeof(byte[]));
                bool differential = set.BackupType == StandInBackupSet.Differential;
                table.Rows.Add(
                    set.LogicalName,
                    set.PhysicalName,
                    "D",
                    "PRIMARY",
                    (decimal)set.Number("DatabaseSize"),
                    35184372080640m,
                    1L,
                    0m,
                    0m,
                    set.Guid("FamilyGUID"),
                    0m,
                    0m,
                    set.PayloadLength,
                    512,
                    1,
                    DBNull.Value,
                    differential ? set.Lsn("DifferentialBaseLSN") : set.Lsn("CheckpointLSN"),
                    differential ? set.Guid("DifferentialBaseGUID") : set.Guid("BackupSetGUID"),
                    false,
                    true,
                    DBNull.Value);
                return table;
            }
            catch (Exception e) when (!(e is FailedOperationException))
            {
                throw FailedOperationException.For("Read File List", srv, e);
            }
        }

        public bool SqlVerify(Server srv)
        {
            string errorMessage;
            return SqlVerify(srv, out errorMessage);
        }

        /// <summary>
        /// RESTORE VERIFYONLY of the set at FileNumber: the set is readable, its checksum holds and
        /// this server's version can restore it. False with the server's message when not.
        /// </summary>
        public bool SqlVerify(Server srv, out string errorMessage)
        {
            const string statement = "VERIFY DATABASE";
            try
            {
                StandInInstance instance = srv.Open();
                string path = DevicePath(instance);
                instance.Demand(srv.ConnectionContext, CreateDenied(statement), "dbcreator");
                StandInBackupSet set = StandInMedia.ReadSet(path, FileNumber, statement);
                CheckVersion(set, statement);
                StandInMedia.VerifyChecksum(set, statement);
                errorMessage = null;
                return true;
            }
            catch (StandInSqlError e)
            {
                errorMessage = e.Message;
                return false;
            }
            catch (Exception e) when (!(e is FailedOperationException))
            {
                throw FailedOperationException.For("Verify", srv, e);
            }
        }

        public void SqlRestore(Server srv)
        {
            const string statement = "RESTORE DATABASE";
            try
            {
                StandInInstance instance = srv.Open();
                if (Action != RestoreActionType.Database)
                    throw new SmoException("The SQL Server stand-in restores whole databases only (RestoreActionType.Database).");
                if (string.IsNullOrEmpty(Database))
                    throw new SmoException("Set property Database to accomplish this action.");
                string path = DevicePath(instance);
                instance.Demand(srv.ConnectionContext, CreateDenied(statement), "dbcreator");
                StandInBackupSet set = StandInMedia.ReadSet(path, FileNumber, statement);
                CheckVersion(set, statement);
                StandInMedia.VerifyChecksum(set, statement);
                Action<long, long> progress = Progress();
                if (set.BackupType == StandInBackupSet.Differential)
                    RestoreDifferential(instance, set, progress, statement);
                else
                    RestoreFull(instance, set, progress, statement);
                progress(1, 1);
            }
            catch (Exception e) when (!(e is FailedOperationException))
            {
                throw FailedOperationException.For("Restore", srv, e);
            }
        }

        void RestoreFull(StandInInstance instance, StandInBackupSet set, Action<long, long> progress, string statement)
        {
            var comparer = StandInInstance.NameComparer;
            List<StandInDatabase> databases = instance.ListDatabases();
            StandInDatabase existing = databases.FirstOrDefault(database => comparer.Equals(database.Name, Database));
            if (existing != null && !existing.Restoring && !ReplaceDatabase)
            {
                if (!comparer.Equals(existing.Name, set.DatabaseName) || (existing.Cataloged && existing.FamilyGuid != set.Guid("FamilyGUID")))
                    throw StandInSqlError.Terminating(3154, string.Format(
                        "The backup set holds a backup of a database other than the existing '{0}' database.", existing.Name), statement);
                throw StandInSqlError.Terminating(3159, string.Format(
                    "The tail of the log for the database \"{0}\" has not been backed up. Use BACKUP LOG WITH NORECOVERY to backup the log if it contains work you do not want to lose. "
                    + "Use the WITH REPLACE or WITH STOPAT clause of the RESTORE statement to just overwrite the contents of the log.", existing.Name), statement);
            }

            string target = null;
            foreach (RelocateFile relocate in RelocateFiles)
            {
                if (!comparer.Equals(relocate.LogicalFileName, set.LogicalName))
                    throw StandInSqlError.Terminating(3234, string.Format(
                        "Logical file '{0}' is not part of database '{1}'. Use RESTORE FILELISTONLY to list the logical file names.", relocate.LogicalFileName, Database), statement);
                target = relocate.PhysicalFileName;
            }
            if (target == null)
                target = existing != null ? existing.PhysicalPath : set.PhysicalName;
            target = Path.GetFullPath(target);
            if (!Directory.Exists(Path.GetDirectoryName(target)))
                throw StandInSqlError.Terminating(5133, string.Format(
                    "Directory lookup for the file \"{0}\" failed with the operating system error 3(The system cannot find the path specified.).", target), statement);
            StandInDatabase user = databases.FirstOrDefault(database => !comparer.Equals(database.Name, Database) && SamePath(database.PhysicalPath, target));
            if (user != null)
                throw StandInSqlError.Terminating(1834, string.Format(
                    "The file '{0}' cannot be overwritten.  It is being used by database '{1}'.", target, user.Name), statement);
            if (File.Exists(target) && (existing == null || !SamePath(existing.PhysicalPath, target)) && !ReplaceDatabase)
                throw StandInSqlError.Terminating(5170, string.Format(
                    "Cannot create file '{0}' because it already exists. Change the file path or the file name, and retry the operation.", target), statement);

            StandInDatabase restored = existing != null && existing.Cataloged ? existing : new StandInDatabase();
            string oldPath = existing != null ? existing.PhysicalPath : null;
            restored.Name = existing != null ? existing.Name : Database;
            restored.LogicalName = set.LogicalName;
            restored.PhysicalPath = target;
            restored.FamilyGuid = set.Guid("FamilyGUID");
            restored.RecoveryForkGuid = set.Guid("RecoveryForkID");
            restored.CreateDate = set.Date("DatabaseCreationDate");
            restored.Lsn = set.Lsn("LastLSN");
            restored.LastFullCheckpointLsn = set.Lsn("CheckpointLSN");
            restored.DiffBaseLsn = set.Lsn("CheckpointLSN");
            restored.DiffBaseGuid = set.Guid("BackupSetGUID");
            // Restoring until the bytes are all written: a failed restore leaves it so, as SQL Server does.
            restored.Restoring = true;
            instance.Save(restored);

            StandInMedia.RestoreFull(set, target, progress);
            if (oldPath != null && !SamePath(oldPath, target) && File.Exists(oldPath))
                File.Delete(oldPath);
            instance.WriteExtentMap(restored, StandInMedia.HashExtents(target));
            restored.Restoring = NoRecovery;
            instance.Save(restored);
        }

        void RestoreDifferential(StandInInstance instance, StandInBackupSet set, Action<long, long> progress, string statement)
        {
            StandInDatabase database = instance.FindDatabase(Database);
            if (database == null || !database.Restoring)
                throw StandInSqlError.Terminating(3117,
                    "The log or differential backup cannot be restored because no files are ready to rollforward.", statement);
            if (database.DiffBaseGuid != set.Guid("DifferentialBaseGUID") || database.DiffBaseLsn != set.Lsn("DifferentialBaseLSN"))
                throw StandInSqlError.Terminating(3136,
                    "This differential backup cannot be restored because the database has not been restored to the correct earlier state.", statement);
            StandInMedia.RestoreDifferential(set, database.PhysicalPath, progress);
            database.Lsn = set.Lsn("LastLSN");
            database.Restoring = NoRecovery;
            instance.Save(database);
        }

        static void CheckVersion(StandInBackupSet set, string statement)
        {
            Version engine = StandInInstance.EngineVersion;
            if (set.Number("SoftwareVersionMajor") > engine.Major)
                throw StandInSqlError.Terminating(3169, string.Format(
                    "The database was backed up on a server running version {0}.{1:00}.{2}. That version is incompatible with this server, which is running version {3}.{4:00}.{5}. "
                    + "Either restore the database on a server that supports the backup, or use a backup that is compatible with this server.",
                    set.Number("SoftwareVersionMajor"), set.Number("SoftwareVersionMinor"), set.Number("SoftwareVersionBuild"),
                    engine.Major, engine.Minor, engine.Build), statement);
        }

        static StandInSqlError CreateDenied(string statement)
        {
            return StandInSqlError.Terminating(262, "CREATE DATABASE permission denied in database 'master'.", statement);
        }

        static bool SamePath(string a, string b)
        {
            return a != null && b != null && string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StandInInstance.PathComparison);
        }

        static DataTable HeaderTable()
        {
            var table = new DataTable("BackupHeader");
            table.Columns.Add("BackupName", typeof(string));
            table.Columns.Add("BackupDescription", typeof(string));
            table.Columns.Add("BackupType", typeof(short));
            table.Columns.Add("ExpirationDate", typeof(DateTime));
            table.Columns.Add("Compressed", typeof(byte));
            table.Columns.Add("Position", typeof(short));
            table.Columns.Add("DeviceType", typeof(byte));
            table.Columns.Add("UserName", typeof(string));
            table.Columns.Add("ServerName", typeof(string));
            table.Columns.Add("DatabaseName", typeof(string));
            table.Columns.Add("DatabaseVersion", typeof(int));
            table.Columns.Add("DatabaseCreationDate", typeof(DateTime));
            table.Columns.Add("BackupSize", typeof(decimal));
            table.Columns.Add("FirstLSN", typeof(decimal));
            table.Columns.Add("LastLSN", typeof(decimal));
            table.Columns.Add("CheckpointLSN", typeof(decimal));
            table.Columns.Add("DatabaseBackupLSN", typeof(decimal));
            table.Columns.Add("BackupStartDate", typeof(DateTime));
            table.Columns.Add("BackupFinishDate", typeof(DateTime));
            table.Columns.Add("SortOrder", typeof(short));
            table.Columns.Add("CodePage", typeof(short));
            table.Columns.Add("UnicodeLocaleId", typeof(int));
            table.Columns.Add("UnicodeComparisonStyle", typeof(int));
            table.Columns.Add("CompatibilityLevel", typeof(byte));
            table.Columns.Add("SoftwareVendorId", typeof(int));
            table.Columns.Add("SoftwareVersionMajor", typeof(int));
            table.Columns.Add("SoftwareVersionMinor", typeof(int));
            table.Columns.Add("SoftwareVersionBuild", typeof(int));
            table.Columns.Add("MachineName", typeof(string));
            table.Columns.Add("Flags", typeof(int));
            table.Columns.Add("BindingID", typeof(Guid));
            table.Columns.Add("RecoveryForkID", typeof(Guid));
            table.Columns.Add("Collation", typeof(string));
            table.Columns.Add("FamilyGUID", typeof(Guid));
            table.Columns.Add("HasBulkLoggedData", typeof(bool));
            table.Columns.Add("IsSnapshot", typeof(bool));
            table.Columns.Add("IsReadOnly", typeof(bool));
            table.Columns.Add("IsSingleUser", typeof(bool));
            table.Columns.Add("HasBackupChecksums", typeof(bool));
            table.Columns.Add("IsDamaged", typeof(bool));
            table.Columns.Add("BeginsLogChain", typeof(bool));
            table.Columns.Add("HasIncompleteMetaData", typeof(bool));
            table.Columns.Add("IsForceOffline", typeof(bool));
            table.Columns.Add("IsCopyOnly", typeof(bool));
            table.Columns.Add("FirstRecoveryForkID", typeof(Guid));
            table.Columns.Add("ForkPointLSN", typeof(decimal));
            table.Columns.Add("RecoveryModel", typeof(string));
            table.Columns.Add("DifferentialBaseLSN", typeof(decimal));
            table.Columns.Add("DifferentialBaseGUID", typeof(Guid));
            table.Columns.Add("BackupTypeDescription", typeof(string));
            table.Columns.Add("BackupSetGUID", typeof(Guid));
            table.Columns.Add("CompressedBackupSize", typeof(long));
            return table;
        }

        static object[] HeaderRow(StandInBackupSet set)
        {
            bool differential = set.BackupType == StandInBackupSet.Differential;
            return new object[]
            {
                set.Get("BackupName"),
                set.Get("BackupDescription"),
                (short)set.BackupType,
                DBNull.Value,
                (byte)0,
                (short)set.Position,
                (byte)2,
                set.Get("UserName"),
                set.Get("ServerName"),
                set.DatabaseName,
                StandInInstance.DatabaseVersion,
                set.Date("DatabaseCreationDate"),
                (decimal)set.Number("BackupSize"),
                set.Lsn("FirstLSN"),
                set.Lsn("LastLSN"),
                set.Lsn("CheckpointLSN"),
                set.Lsn("DatabaseBackupLSN"),
                set.Date("BackupStartDate"),
                set.Date("BackupFinishDate"),
                (short)52,
                (short)1252,
                1033,
                196609,
                (byte)110,
                4608,
                (int)set.Number("SoftwareVersionMajor"),
                (int)set.Number("SoftwareVersionMinor"),
                (int)set.Number("SoftwareVersionBuild"),
                set.Get("MachineName"),
                512,
                set.Guid("FamilyGUID"),
                set.Guid("RecoveryForkID"),
                "SQL_Latin1_General_CP1_CI_AS",
                set.Guid("FamilyGUID"),
                false,
                false,
                false,
                false,
                true,
                false,
                false,
                false,
                false,
                set.Get("IsCopyOnly") == "True",
                set.Guid("RecoveryForkID"),
                DBNull.Value,
                "FULL",
                differential ? (object)set.Lsn("DifferentialBaseLSN") : DBNull.Value,
                differential ? (object)set.Guid("DifferentialBaseGUID") : DBNull.Value,
                differential ? "Database Differential" : "Database",
                set.Guid("BackupSetGUID"),
                set.Number("BackupSize"),
            };
        }
    }

    /// <summary>Moves a logical file of the backup to another physical file on restore.</summary>
    public sealed class RelocateFile
    {
        public RelocateFile()
        {
        }

        public RelocateFile(string logicalFileName, string physicalFileName)
        {
            LogicalFileName = logicalFileName;
            PhysicalFileName = physicalFileName;
        }

        public string LogicalFileName { get; set; }

        public string PhysicalFileName { get; set; }
    }

    public enum RestoreActionType
    {
        Database = 0,
        Files = 1,
        OnlinePage = 2,
        OnlineFiles = 3,
        Log = 4,
    }
}
