namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration
{
    using JalraNia.FunctionalSubsystems.DatabaseBackup;
    using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;

    /// <summary>
    /// The constructors of ServerBackupTask.
    /// </summary>
    public partial class ServerBackupTask
    {
        public ServerBackupTask(
            long backupTaskId,
            string server,
            AuthenticationType authenticationType,
            string login,
            string password,
            long scheduleId,
            CymeVelVisualRemotePath targetPathOnCymeVel,
            uint maxIncrementalBackupsAmount,
            bool compression,
            bool encryption,
            bool autoAddDBs,
            long updateScheduleId,
            long updateFilterId,
            uint maxBackupsOnServer,
            long? credentialsId)
        {
            _backupTaskId = backupTaskId;
            _server = server;
            _authenticationType = authenticationType;
            _login = login;
            _password = password;
            _scheduleId = scheduleId;
            _targetPathOnCymeVel = targetPathOnCymeVel;
            _maxIncrementalBackupsAmount = maxIncrementalBackupsAmount;
            _compression = compression;
            _encrypted = encryption ? 1 : 0;
            _autoAddDBs = autoAddDBs;
            _updateScheduleId = updateScheduleId;
            _updateFilterId = updateFilterId;
            _maxBackupsOnServer = maxBackupsOnServer;
            _credentialsId = credentialsId;
        }

        /// <summary>
        /// A copy of any server task, with its id.
        /// </summary>
        public ServerBackupTask(IDatabaseServerTask task)
            : this(task.BackupTaskId, task.Server, task.AuthenticationType, task.Login, task.Password, task.ScheduleId, task.TargetRemotePath,
                task.MaxIncrementalBackupsAmount, task.Compression, false, task.AutoAddDBs, task.UpdateScheduleId, task.UpdateFilterId,
                task.MaxBackupsOnServer, task.CredentialsId)
        {
            _encrypted = task.Encrypted;
        }
    }
}
