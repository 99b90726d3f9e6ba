// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// What SQL Server keeps about one database: where its file lies, its family, its log sequence
// numbers (LSN) and the differential base (the last full backup that differential backups build on).
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.SqlServer.Management.Smo
{
    internal sealed class StandInDatabase
    {
        /// <summary>LSN a new database starts from (log file 20, block 1, slot 1).</summary>
        const decimal InitialLsn = 20000000000100001m;

        /// <summary>One log block: every backup moves the database's LSN on by blocks.</summary>
        const decimal LsnBlock = 100000m;

        public string Name;
        public string LogicalName;
        public string PhysicalPath;
        public Guid FamilyGuid;
        public Guid RecoveryForkGuid;
        public DateTime CreateDate;
        public bool Restoring;
        public decimal Lsn;
        public decimal LastFullCheckpointLsn;
        public decimal DiffBaseLsn;
        public Guid DiffBaseGuid;
        public DateTime LastBackupDate;
        public DateTime LastDifferentialBackupDate;

        /// <summary>False for a database file found in the server folder that has no catalog entry yet.</summary>
        public bool Cataloged;

        /// <summary>A database file dropped into the server folder: the file's name is the database's.</summary>
        public static StandInDatabase FromFile(string path)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            return new StandInDatabase
            {
                Name = name,
                LogicalName = name,
                PhysicalPath = Path.GetFullPath(path),
                FamilyGuid = Guid.NewGuid(),
                RecoveryForkGuid = Guid.NewGuid(),
                CreateDate = File.GetCreationTime(path),
                Lsn = InitialLsn,
            };
        }

        public bool HasDifferentialBase
        {
            get { return DiffBaseGuid != Guid.Empty; }
        }

        public bool FileExists
        {
            get { return File.Exists(PhysicalPath); }
        }

        /// <summary>Moves the LSN on by one log block and returns it.</summary>
        public decimal NextLsn()
        {
            Lsn += LsnBlock;
            return Lsn;
        }

        public static StandInDatabase Read(string catalogFile)
        {
            var values = StandInText.Parse(File.ReadAllText(catalogFile));
            string value;
            return new StandInDatabase
            {
                Name = values.TryGetValue("Name", out value) ? value : Path.GetFileNameWithoutExtension(catalogFile),
                LogicalName = values.TryGetValue("LogicalName", out value) ? value : null,
                PhysicalPath = values.TryGetValue("PhysicalPath", out value) ? value : null,
                FamilyGuid = StandInText.ToGuid(Get(values, "FamilyGuid")),
                RecoveryForkGuid = StandInText.ToGuid(Get(values, "RecoveryForkGuid")),
                CreateDate = StandInText.ToDate(Get(values, "CreateDate")),
                Restoring = Get(values, "State") == "Restoring",
                Lsn = StandInText.ToLsn(Get(values, "Lsn")),
                LastFullCheckpointLsn = StandInText.ToLsn(Get(values, "LastFullCheckpointLsn")),
                DiffBaseLsn = StandInText.ToLsn(Get(values, "DiffBaseLsn")),
                DiffBaseGuid = StandInText.ToGuid(Get(values, "DiffBaseGuid")),
                LastBackupDate = StandInText.ToDate(Get(values, "LastBackupDate")),
                LastDifferentialBackupDate = StandInText.ToDate(Get(values, "LastDifferentialBackupDate")),
                Cataloged = true,
            };
        }

        public void Write(string catalogFile)
        {
            var values = new List<KeyValuePair<string, string>>
            {
                Pair("Name", Name),
                Pair("LogicalName", LogicalName),
                Pair("PhysicalPath", PhysicalPath),
                Pair("FamilyGuid", FamilyGuid.ToString()),
                Pair("RecoveryForkGuid", RecoveryForkGuid.ToString()),
                Pair("CreateDate", StandInText.Date(CreateDate)),
                Pair("State", Restoring ? "Restoring" : "Normal"),
                Pair("Lsn", StandInText.Lsn(Lsn)),
                Pair("LastFullCheckpointLsn", StandInText.Lsn(LastFullCheckpointLsn)),
                Pair("DiffBaseLsn", StandInText.Lsn(DiffBaseLsn)),
                Pair("DiffBaseGuid", DiffBaseGuid == Guid.Empty ? string.Empty : DiffBaseGuid.ToString()),
                Pair("LastBackupDate", LastBackupDate == DateTime.MinValue ? string.Empty : StandInText.Date(LastBackupDate)),
                Pair("LastDifferentialBackupDate", LastDifferentialBackupDate == DateTime.MinValue ? string.Empty : StandInText.Date(LastDifferentialBackupDate)),
            };
            Directory.CreateDirectory(Path.GetDirectoryName(catalogFile));
            File.WriteAllText(catalogFile, StandInText.Format(values));
            Cataloged = true;
        }

        static string Get(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        static KeyValuePair<string, string> Pair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }
    }
}
