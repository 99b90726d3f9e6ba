/*
 * Rebuilds database-backup upload transfers after a crash. It recognises
 * DatabaseBackupUploadTransferTaskRecoveryInfo records and injects into each the services it needs
 * to resume. The constructor gathers those services once, including an overwrite decision provider
 * built over the GUI dispatcher and an upload token taken from the tasks manager. Every record
 * initialised by one factory therefore shares the same instances.
 */
namespace CymeVel.SQLServerDatabaseBackup.CrashRecovery.Factories
{
    using System;
    using CymeVel.SQLServerDatabaseBackup.CrashRecovery.Infos;
    using CymeVel.SQLServerDatabaseBackup.Remote;
    using JalraNia.CrashRecovery;
    using JalraNia.FunctionalSubsystems.DatabaseBackup;
    using JalraNia.FunctionalSubsystems.TransferTasksManagement;
    using JalraNia.FunctionalSubsystems.WorkingCopies;
    using JalraNia.HighLevelLogic.GUI;
    using LorvaRex.Utils;

    public class DatabaseBackupTasksRecoveryFactory : ICrashRecoveryFactory
    {
        #region Fields

        private readonly ITransferTasksManager _tasksManager;
        private readonly IUploadOverwriteDecisionProvider _decisionProvider;
        private readonly ITransferToken _uploadToken;
        private readonly IDatabaseBackupTransferTasksFactory _tasksFactory;
        private readonly DatabaseBackupChronServant _backgroundBackupTask;
        private readonly SQLServerBackupFeature _backupFeature;
        private readonly IUploadTasksStatistics _statistics;
        private readonly ISourceAccessManager _sourceAccessManager;
        #endregion

        #region Constructors

        public DatabaseBackupTasksRecoveryFactory(
            IDatabaseBackupTransferTasksFactory tasksFactory,
            ITransferTasksManager tasksManager,
            IGuiDispatcher guiProvider,
            DatabaseBackupChronServant backgroundBackupTask,
            SQLServerBackupFeature backupFeature,
            IUploadTasksStatistics statistics,
            ISourceAccessManager accessManager)
        {
            // Only these three arguments are checked; the remaining ones are stored as given, null
            // included.
            if (tasksFactory == null)
            {
                throw new ArgumentNullException("tasksFactory");
            }

            if (tasksManager == null)
            {
                throw new ArgumentNullException("tasksManager");
            }

            if (guiProvider == null)
            {
                throw new ArgumentNullException("guiProvider");
            }

            _tasksFactory = tasksFactory;
            _tasksManager = tasksManager;
            _backgroundBackupTask = backgroundBackupTask;
            // The decision provider wraps the GUI dispatcher, so guiProvider itself is not kept as
            // a field.
            _decisionProvider = new UploadOverwriteDecisionProvider(guiProvider);
            // This relies on _tasksManager being assigned on the line above. The token is
            // requested once at construction, not once per record.
            _uploadToken = _tasksManager.GetUploadToken();
            _backupFeature = backupFeature;
            _statistics = statistics;
            _sourceAccessManager = accessManager;
        }
        #endregion

        #region ICrashRecoveryFactory Members

        public bool CanHandleType(Type t)
        {
            // Exact type match: a subclass of the recovery info is not reported as handled, even
            // though Initialize would accept one through its is check.
            return t.Equals(typeof(DatabaseBackupUploadTransferTaskRecoveryInfo));
        }

        public void Initialize(ICrashRecoveryInfo crashRecoveryInfo)
        {
            // Any other type, and a null record, falls through to the InvalidOperationException
            // below.
            if (crashRecoveryInfo is DatabaseBackupUploadTransferTaskRecoveryInfo)
            {
                (crashRecoveryInfo as DatabaseBackupUploadTransferTaskRecoveryInfo).InitializeInfo(
                    this._sourceAccessManager, 
                    this._tasksFactory,
                    this._tasksManager, 
                    this._decisionProvider, 
                    this._uploadToken, 
                    this._backgroundBackupTask, 
                    this._backupFeature,
                    this._statistics);
                return;
            }

            throw new InvalidOperationException(RalvoRix.Resources.Strings.UploaderRecoveryFactory_Exception_ImposibruioInitializeRecoveryInfoWithState);
        }

        #endregion
    }
}
