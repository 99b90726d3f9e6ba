using System;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.HighLevelLogic.GUI;

namespace CymeVel.SQLServerDatabaseBackup.CrashRecovery
{
    /// <summary>
    /// A change of a database backup task (add, edit, remove) that a crash may have cut off; after
    /// loading, SQLServerDatabaseBackupRecoveryFactory gives it the feature that makes the change
    /// again.
    /// </summary>
    public interface ISQLBackupOperationInfo : ICrashRecoveryInfo
    {
        void InitializeInfo(ISQLServerBackupFeature sqlServerBackupFeature);
    }
}

namespace CymeVel.SQLServerDatabaseBackup.CrashRecovery.Infos
{
    /// <summary>
    /// Keeps the task; Recover makes the change again through the feature (the feature's add,
    /// update and remove may run again on a task they already changed) and drops the info.
    /// </summary>
    [Serializable]
    public abstract class SQLServerDatabaseBackupRecoveryInfo : ISQLBackupOperationInfo
    {
        private readonly IDatabaseBackupTask _task;

        [NonSerialized]
        private ISQLServerBackupFeature _feature;

        protected SQLServerDatabaseBackupRecoveryInfo(IDatabaseBackupTask task)
        {
            if (task == null)
                throw new ArgumentNullException("task");
            _task = task;
        }

        protected IDatabaseBackupTask Task
        {
            get { return _task; }
        }

        public void InitializeInfo(ISQLServerBackupFeature sqlServerBackupFeature)
        {
            _feature = sqlServerBackupFeature;
        }

        public BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            if (_feature == null)
                throw new InvalidOperationException("The recovery info was not initialized by its factory.");
            Redo(_feature);
            return BehaviourAfterRecovery.RemoveContext;
        }

        protected abstract void Redo(ISQLServerBackupFeature feature);

        public void Dispose()
        {
        }
    }

    [Serializable]
    public class AddSQLServerDatabaseBackupRecoveryInfo : SQLServerDatabaseBackupRecoveryInfo
    {
        private readonly uint _maxBackups;
        private readonly GuiProviderContext _guiCtx;

        public AddSQLServerDatabaseBackupRecoveryInfo(IDatabaseBackupTask task, uint maxBackups, GuiProviderContext guiCtx)
            : base(task)
        {
            _maxBackups = maxBackups;
            _guiCtx = guiCtx;
        }

        protected override void Redo(ISQLServerBackupFeature feature)
        {
            var parameters = new NewDBBackupParams(Task.Server, _maxBackups, Task.AuthenticationType, Task.Login, Task.Password, Task.TargetRemotePath,
                Task.ScheduleId, Task.MaxIncrementalBackupsAmount, Task.Compression, Task.Encrypted == 1, Task.CredentialsId);
            feature.AddNewDatabaseBackupTask(Task.DatabaseName, parameters, _guiCtx);
        }
    }

    [Serializable]
    public class EditSQLServerDatabaseBackupRecoveryInfo : SQLServerDatabaseBackupRecoveryInfo
    {
        private readonly uint _maxBackups;

        public EditSQLServerDatabaseBackupRecoveryInfo(IDatabaseBackupTask task, uint maxBackups)
            : base(task)
        {
            _maxBackups = maxBackups;
        }

        protected override void Redo(ISQLServerBackupFeature feature)
        {
            feature.UpdateDatabaseBackupTask(Task, _maxBackups);
        }
    }

    [Serializable]
    public class DeleteSQLServerDatabaseBackupRecoveryInfo : SQLServerDatabaseBackupRecoveryInfo
    {
        public DeleteSQLServerDatabaseBackupRecoveryInfo(IDatabaseBackupTask task)
            : base(task)
        {
        }

        protected override void Redo(ISQLServerBackupFeature feature)
        {
            feature.RemoveDatabaseBackupTask(Task);
        }
    }
}
