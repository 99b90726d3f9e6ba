using System;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    /// <summary>
    /// A backup of one SQL Server database into a folder of the account. User and Password are
    /// used with AuthenticationType.UserPassword; MaxFiles and MaxIncrementalBackupsAmount limit
    /// the full and differential backups kept.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("49F01130-9AE9-4677-AA0F-DCA1C04C6DBF")]
    public class DatabaseBackupTask
    {
        public NetFolderInfo TargetRemotePath { get; set; }

        public string InstanceName { get; set; }

        public string DatabaseName { get; set; }

        public AuthenticationType AuthenticationType { get; set; }

        public string User { get; set; }

        public char[] Password { get; set; }

        public int MaxFiles { get; set; }

        public int MaxIncrementalBackupsAmount { get; set; }

        public bool Compression { get; set; }

        public bool Encrypted { get; set; }
    }
}
