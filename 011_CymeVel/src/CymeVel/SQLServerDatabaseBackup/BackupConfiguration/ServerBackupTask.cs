/*
 * Holds the settings for backing up a whole SQL Server instance rather than one database. These
 * are connection and login, target remote path, limits on incremental backups and on backups kept
 * on the server, and a flag for adding databases automatically. It also carries an update schedule
 * id and a filter id next to the main schedule id. Like the per-database task it is serializable,
 * visited through Accept, and named after one of its properties, here the server. It is created
 * through CreateNewBackupTask with a placeholder id that SetBackupTaskId replaces from inside the
 * assembly.
 */
namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration
{
    using System;
    using RalvoRix.Paths;
    using JalraNia.FunctionalSubsystems.DatabaseBackup;
    using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
    using JalraNia.FunctionalSubsystems.LocalDBManagement;

    [Serializable]
    public partial class ServerBackupTask : IDatabaseServerTask, IBackupTask
    {
        /// <summary>
        /// Marker id (-1) that CreateNewBackupTask passes first to the constructor, before a real
        /// id is assigned.
        /// </summary>
        private const long NoIdValue = -1;

        #region fields
        /// <summary>
        /// These field names make up the serialized form under [Serializable], so renaming one
        /// affects stored instances.
        /// </summary>
        private long _backupTaskId;
        private long _scheduleId;
        private long _updateScheduleId;
        private long _updateFilterId;
        private string _server;
        private AuthenticationType _authenticationType;
        private string _login;
        private string _password;

        private CymeVelVisualRemotePath _targetPathOnCymeVel;

        private string _tempLocalPath;

        private DateTime? _lastBackupTime;

        private uint _maxIncrementalBackupsAmount;
        /// <summary>
        /// Separate from _maxIncrementalBackupsAmount. This class stores both values as given and
        /// applies no check between them.
        /// </summary>
        private uint _maxBackupsOnServer;

        private long? _backupInfoIdOnServer;

        private bool _compression;
        private long _encrypted;
        private long? _credentialsId;
        private bool _autoAddDBs;
        #endregion

        #region IBackupTask members

        public long BackupTaskId
        {
            get { return _backupTaskId; }
        }

        /// <summary>
        /// Internal setter for the id; outside the assembly the id can only be read, through
        /// BackupTaskId.
        /// </summary>
        internal void SetBackupTaskId(long backupTaskId)
        {
            _backupTaskId = backupTaskId;
        }

        public long ScheduleId
        {
            get { return _scheduleId; }
            set { _scheduleId = value; }
        }

        public long UpdateScheduleId
        {
            get { return _updateScheduleId; }
            set { _updateScheduleId = value; }
        }

        public long UpdateFilterId
        {
            get { return _updateFilterId; }
            set { _updateFilterId = value; }
        }

        public string Server
        {
            get
            {
                return _server;
            }
            set
            {
                _server = value;
            }
        }

        public AuthenticationType AuthenticationType
        {
            get
            {
                return _authenticationType;
            }
            set
            {
                _authenticationType = value;
            }
        }

        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        public CymeVelVisualRemotePath TargetRemotePath
        {
            get
            {
                return _targetPathOnCymeVel;
            }
            set
            {
                _targetPathOnCymeVel = value;
            }
        }

        public string TemporaryLocalPath
        {
            get
            {
                return _tempLocalPath;
            }
            set
            {
                _tempLocalPath = value;
            }
        }

        public DateTime? LastBackupTime
        {
            get
            {
                return _lastBackupTime;
            }
            set
            {
                _lastBackupTime = value;
            }
        }

        public uint MaxIncrementalBackupsAmount
        {
            get
            {
                return _maxIncrementalBackupsAmount;
            }
            set
            {
                _maxIncrementalBackupsAmount = value;
            }
        }

        public uint MaxBackupsOnServer
        {
            get
            {
                return _maxBackupsOnServer;
            }
            set
            {
                _maxBackupsOnServer = value;
            }
        }

        public long? BackupInfoIdOnServer
        {
            get
            {
                return _backupInfoIdOnServer;
            }
            set
            {
                _backupInfoIdOnServer = value;
            }
        }

        public bool Compression
        {
            get { return _compression; }
            set { _compression = value; }
        }

        public long Encrypted
        {
            get { return _encrypted; }
            set { _encrypted = value; }
        }

        /// <summary>
        /// The name is the server name, so two tasks on the same server report the same name.
        /// </summary>
        public string Name
        {
            get
            {
                return Server;
            }
        }

        public long? CredentialsId
        {
            get { return _credentialsId; }
            set { _credentialsId = value; }
        }

        /// <summary>
        /// The visitor picks its ServerBackupTask overload, and its boolean result is passed
        /// straight through.
        /// </summary>
        public bool Accept(BackupTaskVisitor visitor)
        {
            return visitor.Visit(this);
        }
        #endregion

        #region IBackupTask members
        /// <summary>
        /// A plain flag with no side effects when set; it is exposed in its own region apart from
        /// the other task members.
        /// </summary>
        public bool AutoAddDBs
        {
            get
            {
                return _autoAddDBs;
            }
            set
            {
                _autoAddDBs = value;
            }
        }
        #endregion

        #region helpers
        /// <summary>
        /// Builds a server task with NoIdValue (-1) as its id and passes
        /// DBBackupScheduleData.DefaultId twice, while filterId and maxBackups come from the
        /// caller. Unlike the per-database factory, it takes no database name and no temporary
        /// local path.
        /// </summary>
        public static IDatabaseServerTask CreateNewBackupTask(
            string serverName,
            AuthenticationType authenticationType,
            string login,
            string password,
            CymeVelVisualRemotePath targetPathOnCymeVel,
            uint maxIncrementalBackups,
            bool compression,
            bool encryption,
            bool autoAddDatabases,
            uint maxBackups,
            long? credentialsId,
            long filterId)
        {
            return new ServerBackupTask(
                NoIdValue,
                serverName,
                authenticationType,
                login,
                password,
                DBBackupScheduleData.DefaultId,
                targetPathOnCymeVel,
                maxIncrementalBackups,
                compression,
                encryption,
                autoAddDatabases,
                DBBackupScheduleData.DefaultId,
                filterId,
                maxBackups,
                credentialsId);
        }
        #endregion
    }
}
