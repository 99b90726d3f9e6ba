namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration
{
    using System;
    using JalraNia.FunctionalSubsystems.DatabaseBackup;
    using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;

    /// <summary>
    /// The constructors of DatabaseBackupTask and the last checkpoint LSN, which the local
    /// configuration does not store.
    /// </summary>
    public partial class DatabaseBackupTask
    {
        private decimal? _lastCheckpointLSN;

        public DatabaseBackupTask(
            long backupTaskId,
            string server,
            string databaseName,
            AuthenticationType authenticationType,
            string login,
            string password,
            long scheduleId,
            CymeVelVisualRemotePath targetPathOnCymeVel,
            string tempLocalPath,
            DateTime? lastBackupStartTime,
            DateTime? lastBackupTime,
            bool forceFullBackup,
            uint maxIncrementalBackupsAmount,
            long? backupInfoIdOnServer,
            bool compression,
            bool encryption,
            long? credentialsId)
        {
            _backupTaskId = backupTaskId;
            _server = server;
            _databaseName = databaseName;
            _authenticationType = authenticationType;
            _login = login;
            _password = password;
            _scheduleId = scheduleId;
            _targetPathOnCymeVel = targetPathOnCymeVel;
            _tempLocalPath = tempLocalPath;
            _lastBackupStartTime = lastBackupStartTime;
            _lastBackupTime = lastBackupTime;
            _fullForced = forceFullBackup;
            _maxIncrementalBackupsAmount = maxIncrementalBackupsAmount;
            _backupInfoIdOnServer = backupInfoIdOnServer;
            _compression = compression;
            _encrypted = encryption ? 1 : 0;
            _credentialsId = credentialsId;
        }

        /// <summary>
        /// A copy of any task, with its id and counters.
        /// </summary>
        public DatabaseBackupTask(IDatabaseBackupTask task)
            : this(task.BackupTaskId, task.Server, task.DatabaseName, task.AuthenticationType, task.Login, task.Password, task.ScheduleId,
                task.TargetRemotePath, task.TemporaryLocalPath, task.LastBackupStartTime, task.LastBackupTime, task.ForceFullBackup,
                task.MaxIncrementalBackupsAmount, task.BackupInfoIdOnServer, task.Compression, false, task.CredentialsId)
        {
            _encrypted = task.Encrypted;
            _incrementalBackupsAmountSinceLastFull = task.IncrementalBackupsAmountSinceLastFull;
            _lastCheckpointLSN = task.LastCheckpointLSN;
        }

        public decimal? LastCheckpointLSN
        {
            get { return _lastCheckpointLSN; }
            set { _lastCheckpointLSN = value; }
        }
    }
}
