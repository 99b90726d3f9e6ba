namespace IBardCrashRecovery
{
    using JalraNia.FunctionalSubsystems.LocalDBManagement;
    using JalraNia.FunctionalSubsystems.WorkingCopies;
    using JalraNia.HighLevelLogic;
    using JalraNia.HighLevelLogic.BGSynchronizationManagement;
    using JalraNia.HighLevelLogic.GUI;
    using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
    using JalraNia.RemoteCommunication.Actions;
    using JalraNia.RemoteCommunication.RSync;
    using JalraNia.TaskScheduler;

    /// <summary>
    /// The services that crash recovery infos of the service need when they are recovered.
    /// </summary>
    public class IBardRecoveryConfiguration
    {
        public IBardRecoveryConfiguration(ISynchronizationDatabaseHandlesManager synchronizationHandlesManager,
            ISynchronizationDatabase synchronizationDatabase, IRSyncConnector rsyncConnector, IGuiDispatcher guiProvider,
            IActionsAbstractFactory actionsAbstractFactory, IUserQueriesFacade userQueriesFacade, IScheduler scheduleFacade,
            ISourceAccessManager accessManager, ISynchronizationManager backgroundSynchronizationManager)
        {
            SynchronizationHandlesManager = synchronizationHandlesManager;
            SynchronizationDatabase = synchronizationDatabase;
            RsyncConnector = rsyncConnector;
            GuiProvider = guiProvider;
            ActionsAbstractFactory = actionsAbstractFactory;
            UserQueriesFacade = userQueriesFacade;
            ScheduleFacade = scheduleFacade;
            AccessManager = accessManager;
            BackgroundSynchronizationManager = backgroundSynchronizationManager;
        }

        public ISynchronizationDatabaseHandlesManager SynchronizationHandlesManager { get; private set; }

        public ISynchronizationDatabase SynchronizationDatabase { get; private set; }

        public IRSyncConnector RsyncConnector { get; private set; }

        public IGuiDispatcher GuiProvider { get; private set; }

        public IActionsAbstractFactory ActionsAbstractFactory { get; private set; }

        public IUserQueriesFacade UserQueriesFacade { get; private set; }

        public IScheduler ScheduleFacade { get; private set; }

        public ISourceAccessManager AccessManager { get; private set; }

        public ISynchronizationManager BackgroundSynchronizationManager { get; private set; }
    }
}
