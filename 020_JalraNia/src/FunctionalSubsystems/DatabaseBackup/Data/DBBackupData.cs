using System;
using System.Collections.Generic;

namespace JalraNia.FunctionalSubsystems.DatabaseBackup.Data
{
    /// <summary>
    /// What is known of a database backup task to be added (from the command line or a request):
    /// the server, how to log on to it, the databases and the remote folder. Any of them may be
    /// missing; the wizard asks for the rest.
    /// </summary>
    [Serializable]
    public class DBBackupData
    {
        public string ServerName { get; set; }

        /// <summary>
        /// True for a SQL Server login with User and Password; false for Windows authentication.
        /// </summary>
        public bool UserLoginAuthorization { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public string RemotePath { get; set; }

        public List<string> Database { get; set; }
    }
}
