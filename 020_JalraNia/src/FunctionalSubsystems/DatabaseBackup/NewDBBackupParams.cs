using System;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.DatabaseBackup
{
    /// <summary>
    /// The settings of new database backup tasks: the server and how to log on to it, where the
    /// backups go, their schedule, how many are kept and how packages are sent. A login and
    /// password without CredentialsId are stored as new credentials.
    /// </summary>
    [Serializable]
    public class NewDBBackupParams
    {
        public NewDBBackupParams(string serverName, uint maxBackupsOnServer, AuthenticationType authenticationType,
            string login, string password, IBardVisualRemotePath remotePath, long scheduleId, uint maxIncrementalBackups,
            bool packagesCompression, bool encryption, long? credentialsId = null)
        {
            ServerName = serverName;
            MaxBackupsOnServer = maxBackupsOnServer;
            AuthenticationType = authenticationType;
            Login = login;
            Password = password;
            RemotePath = remotePath;
            ScheduleId = scheduleId;
            MaxIncrementalBackups = maxIncrementalBackups;
            PackagesCompression = packagesCompression;
            Encryption = encryption;
            CredentialsId = credentialsId;
        }

        public string ServerName { get; private set; }

        public uint MaxBackupsOnServer { get; private set; }

        public AuthenticationType AuthenticationType { get; private set; }

        public string Login { get; private set; }

        public string Password { get; private set; }

        public IBardVisualRemotePath RemotePath { get; private set; }

        public long ScheduleId { get; private set; }

        public uint MaxIncrementalBackups { get; private set; }

        public bool PackagesCompression { get; private set; }

        public bool Encryption { get; private set; }

        public long? CredentialsId { get; private set; }
    }
}
