/*
 * Holds the settings and running state for backing up one SQL Server database. The settings are
 * connection and login, target remote path, temporary local path, incremental-backup counters, and
 * compression and encryption values. Other code reaches the task through Accept, using the
 * backup-task visitor. New tasks come from CreateNewBackupTask, which fills in placeholder id and
 * schedule values, and the real task id is set later from inside the assembly through
 * SetBackupTaskId. The three recovery-info helpers wrap the task in crash-recovery records for
 * remove, edit and add operations.
 */
namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration
{
    using System;
    using CymeVel.SQLServerDatabaseBackup.CrashRecovery.Infos;
    using JalraNia.CrashRecovery;
    using JalraNia.FunctionalSubsystems.DatabaseBackup;
    using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
    using JalraNia.FunctionalSubsystems.LocalDBManagement;
    using JalraNia.HighLevelLogic.GUI;
    using RalvoRix.Paths;

    [Serializable]
    public partial class DatabaseBackupTask : IDatabaseBackupTask, IBackupTask
    {
        /// <summary>
        /// Marker id (-1) that CreateNewBackupTask passes as the first constructor argument, for a
        /// task that has no id yet.
        /// </summary>
        private const long NoIdValue = -1;

        /// <summary>
        /// OptionalField lets the runtime serializer read stored data that lacks this field without
        /// failing. The field is then left at its default, null, so LastBackupStartTime can be null
        /// after such a read.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        public DateTime? _lastBackupStartTime;

        #region fields
        /// <summary>
        /// Under [Serializable] these private fields, not the properties, make up the serialized
        /// form. Renaming or retyping one changes what stored instances must be read back from.
        /// </summary>
        private long? _credentialsId;
        private long _backupTaskId;
        private long _scheduleId;
        private string _server;
        private AuthenticationType _authenticationType;
        private string _login;
        private string _password;
        private string _databaseName;

        private CymeVelVisualRemotePath _targetPathOnCymeVel;

        private string _tempLocalPath;

        private bool _fullForced;
        private DateTime? _lastBackupTime;

        /// <summary>
        /// Kept next to _maxIncrementalBackupsAmount and _fullForced. This class stores each value
        /// as set and never compares them, so any limit is applied by the code that reads them.
        /// </summary>
        private uint _incrementalBackupsAmountSinceLastFull;

        private uint _maxIncrementalBackupsAmount;

        private long? _backupInfoIdOnServer;

        private bool _compression;
        private long _encrypted;
        #endregion

        #region IBackupTask members

        /// <summary>
        /// The task's display name is the database name, so it is null until DatabaseName is set.
        /// </summary>
        public string Name
        {
            get
            {
                return DatabaseName;
            }
        }

        /// <summary>
        /// Double dispatch: the visitor's overload for DatabaseBackupTask runs, and its boolean
        /// result is returned unchanged.
        /// </summary>
        public bool Accept(BackupTaskVisitor visitor)
        {
            return visitor.Visit(this);
        }
        #endregion

        #region IDatabaseBackupTask members

        public long? CredentialsId
        {
            get { return _credentialsId; }
            set { _credentialsId = value; }
        }

        public long BackupTaskId
        {
            get { return _backupTaskId; }
        }

        /// <summary>
        /// Internal, so only code in this assembly can replace the id; everything else sees it
        /// read-only through BackupTaskId.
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

        public string DatabaseName
        {
            get
            {
                return _databaseName;
            }
            set
            {
                _databaseName = value;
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

        public bool ForceFullBackup
        {
            get
            {
                return _fullForced;
            }
            set
            {
                _fullForced = value;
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

        public uint IncrementalBackupsAmountSinceLastFull
        {
            get
            {
                return _incrementalBackupsAmountSinceLastFull;
            }
            set
            {
                _incrementalBackupsAmountSinceLastFull = value;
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

        public DateTime? LastBackupStartTime
        {
            get
            {
                return this._lastBackupStartTime;
            }
            set
            {
                this._lastBackupStartTime = value;
            }
        }

        #endregion

        #region helpers
        /// <summary>
        /// Builds a task with NoIdValue (-1) as its first argument and
        /// DBBackupScheduleData.DefaultId as a schedule value. Literal nulls and a true fill the
        /// places the caller does not supply, and the result is returned through the
        /// IDatabaseBackupTask interface.
        /// </summary>
        public static IDatabaseBackupTask CreateNewBackupTask(
            string serverName,
            string databaseName,
            AuthenticationType authenticationType,
            string login,
            string password,
            CymeVelVisualRemotePath targetPathOnCymeVel,
            string tempLocalPath,
            uint maxIncrementalBackups,
            bool compression,
            bool encryption,
            long? credentialsId)
        {
            return new DatabaseBackupTask(
                NoIdValue,
                serverName,
                databaseName,
                authenticationType,
                login,
                password,
                DBBackupScheduleData.DefaultId,
                targetPathOnCymeVel,
                tempLocalPath,
                null,
                null,
                true,
                maxIncrementalBackups,
                null,
                compression,
                encryption,
                credentialsId);
        }

        /// <summary>
        /// Each recovery-info helper passes this task itself to a newly built record, so every call
        /// yields a separate record.
        /// </summary>
        public ICrashRecoveryInfo CreateRemoveBackupRecoveryInfo()
        {
            return new DeleteSQLServerDatabaseBackupRecoveryInfo(this);
        }

        /// <summary>
        /// maxBackups goes to the edit record together with the task; this method neither checks
        /// nor stores it.
        /// </summary>
        public ICrashRecoveryInfo CreateEditBackupRecoveryInfo(uint maxBackups)
        {
            return new EditSQLServerDatabaseBackupRecoveryInfo(this, maxBackups);
        }

        /// <summary>
        /// Unlike the edit helper, the add record also receives the GUI provider context.
        /// </summary>
        public ICrashRecoveryInfo CreateAddBackupRecoveryInfo(uint maxBackups, GuiProviderContext guiCtx)
        {
            return new AddSQLServerDatabaseBackupRecoveryInfo(this, maxBackups, guiCtx);
        }
        #endregion
    }
}
