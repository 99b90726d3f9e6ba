using System;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    /// <summary>
    /// A backup of a local file or folder into a folder of the account; BackupType says whether it
    /// is copied, moved or backed up continuously.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("7048412B-6AAC-4CA2-BA33-3C870450F795")]
    public class FilesBackupTask
    {
        public string LocalPath { get; set; }

        public NetFolderInfo TargetRemotePath { get; set; }

        public FileBackupType BackupType { get; set; }

        public bool Encrypted { get; set; }

        public bool Compression { get; set; }

        public bool ForceVss { get; set; }
    }
}
