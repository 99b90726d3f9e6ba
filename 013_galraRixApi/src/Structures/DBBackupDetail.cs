using System;
using System.Runtime.InteropServices;

namespace galraRix.Api.Structures
{
    /// <summary>
    /// The backups of one database, named by computer, server and database. A value copy that
    /// crosses the remoting boundary; the service fills it from its own backup details.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("51A29E28-5807-49C7-BA9C-131E3EE0EE24")]
    public class DBBackupDetail
    {
        public string ComputerSid { get; set; }

        public string ComputerName { get; set; }

        public string Server { get; set; }

        public string Database { get; set; }

        public DBBackupFile[] BackupFiles { get; set; }
    }
}
