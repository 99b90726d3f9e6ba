using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using JalraNia.FunctionalSubsystems.DatabaseBackup;

namespace CymeVel.SQLServerDatabaseBackup
{
    /// <summary>
    /// Names the files of one database's backups: "SERVER_DATABASE_yyyyMMdd_HHmmss" with ".bak" for
    /// the backup that SQL Server writes into the task's temporary folder and ".zip" for its archive;
    /// the name on the server adds the backup type's code ("_f" full, "_d" differential) and, when
    /// the file is sent compressed, ".zip". MatchesFileName recognizes the temporary files.
    /// </summary>
    public class BackupFileNameFilter
    {
        private const string TimeFormat = "yyyyMMdd_HHmmss";
        private const string BackupExtension = ".bak";
        private const string ArchiveExtension = ".zip";

        private readonly string _stem;
        private readonly Regex _temporaryFile;

        public BackupFileNameFilter(string server, string database)
        {
            if (server == null)
                throw new ArgumentNullException("server");
            if (database == null)
                throw new ArgumentNullException("database");
            _stem = Safe(server) + "_" + Safe(database);
            _temporaryFile = new Regex("^" + Regex.Escape(_stem) + @"_\d{8}_\d{6}(" + Regex.Escape(BackupExtension) + "|" + Regex.Escape(ArchiveExtension) + ")$",
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        /// <summary>The backup file that SQL Server writes (also the backup set's name).</summary>
        public string GetFileName(DateTime time)
        {
            return Stamp(time) + BackupExtension;
        }

        /// <summary>The zip archive of the backup file.</summary>
        public string GetArchiveFileName(DateTime time)
        {
            return Stamp(time) + ArchiveExtension;
        }

        /// <summary>
        /// The backup's name on the server: the name of the entry inside the archive when
        /// compressed is false, the name of the sent archive when it is true.
        /// </summary>
        public string GetCachedBackupFileArchivePath(DateTime time, DBBackupType type, bool compressed)
        {
            return Stamp(time) + "_" + TypeCode(type) + BackupExtension + (compressed ? ArchiveExtension : string.Empty);
        }

        /// <summary>The name the uploaded file gets on the server.</summary>
        public string GetMediaSetSuffix(DateTime time, DBBackupType type, bool compression)
        {
            return GetCachedBackupFileArchivePath(time, type, compression);
        }

        /// <summary>True for the temporary backup files and archives of this database.</summary>
        public bool MatchesFileName(string fileName)
        {
            return fileName != null && _temporaryFile.IsMatch(fileName);
        }

        private string Stamp(DateTime time)
        {
            return _stem + "_" + time.ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        private static string TypeCode(DBBackupType type)
        {
            return type == DBBackupType.Full ? "f" : "d";
        }

        private static string Safe(string name)
        {
            var invalid = Path.GetInvalidFileNameChars();
            var result = new StringBuilder(name.Length);
            foreach (char c in name)
                result.Append(Array.IndexOf(invalid, c) >= 0 || c == '\\' || c == '/' || c == ':' ? '_' : c);
            return result.ToString();
        }
    }
}
