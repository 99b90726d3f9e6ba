using System.ComponentModel;
using System.Linq;
using galraRix.Api.Structures;
using JalraNia.FunctionalSubsystems.DatabaseBackup;

namespace IBardSQLServerRestoreTool.ViewModel.RemoteDBBackups
{
    /// <summary>
    /// The backups of one database: a leaf of the tree. Its files are listed newest first; a
    /// differential file is restored on top of the newest full file made before it.
    /// </summary>
    class RemoteDBBackup : TreeViewItemViewModel
    {
        /// <summary>The type code the server gives a full backup file (DBBackupType's description).</summary>
        static readonly string FullType = ((DescriptionAttribute)typeof(DBBackupType).GetField(DBBackupType.Full.ToString())
            .GetCustomAttributes(typeof(DescriptionAttribute), false)[0]).Description;

        public RemoteDBBackup(TreeViewItemViewModel parent, string databaseName, DBBackupFile[] backupFiles)
            : base(parent, false)
        {
            DatabaseName = databaseName;
            BackupFiles = backupFiles.OrderByDescending(file => file.CreationDate).ToArray();
        }

        public string DatabaseName { get; private set; }

        public DBBackupFile[] BackupFiles { get; private set; }

        public static bool IsFull(DBBackupFile file)
        {
            return file.Type == FullType;
        }

        /// <summary>The file itself for a full one; for a differential one the full file it builds on, or null.</summary>
        public DBBackupFile FullBackupFor(DBBackupFile file)
        {
            return IsFull(file)
                ? file
                : BackupFiles.FirstOrDefault(candidate => IsFull(candidate) && candidate.CreationDate <= file.CreationDate);
        }
    }
}
