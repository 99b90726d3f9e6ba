/*
 * Fills in the live services that transfer crash-recovery records do not carry themselves. The
 * constructor gathers the task factory, task manager, statistics and source access manager. It
 * also builds one upload and one download overwrite provider from the GUI dispatcher and takes a
 * single upload token. The synchronization manager arrives separately through a write-only
 * property and has to be set before upload or commit records are initialized. Initialize branches
 * on the record's runtime type, and after a download record is set up it raises
 * DownloadTaskRecoveryInfoInitialized with that record.
 */
using System;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using LorvaRex.Utils;
using Utils;

namespace LorvaRex.TransferTasksResore
    {
    /// <summary>
    /// Fabric for creation of <see cref="UploadTransferTaskRecoveryInfo"/> variables
    /// </summary>
    public class TransferTasksRecoveryFactory : ICrashRecoveryFactory
        {

        #region Fields

        /// <summary>
        /// Sync manager
        /// <para>Instance of synchronization manager from backgound process</para>
        /// </summary>
        private ISynchronizationManager synchronizationManager;

        /// <summary>
        /// Task factory
        /// </summary>
        private readonly ITransferTasksFactory _tasksFactory;

        /// <summary>
        /// Tasks manager
        /// </summary>
        private readonly ITransferTasksManager _tasksManager;

        /// <summary>
        /// Base overwrite decision provider
        /// </summary>
        private readonly IUploadOverwriteDecisionProvider _uploadOverwriteDecisionProvider;

        /// <summary>
        /// Base overwrite decision provider for downloads
        /// </summary>
        private readonly IDownloadOverwriteDecisionProvider _downloadOverwriteDecisionProvider;

        /// <summary>
        /// Base overwrite decision provider
        /// </summary>
        private readonly IUploadTasksStatistics _uploadTasksStatistics;

        /// <summary>
        /// Base upload token
        /// </summary>
        private readonly ITransferToken _uploadToken;

        /// <summary>
        /// Access manager
        /// </summary>
        private readonly ISourceAccessManager _accessManager;

        #endregion

        /// <summary>
        /// Only the task factory, task manager, statistics and GUI dispatcher are checked for null,
        /// each with an ArgumentNullException naming it; accessManager is stored as given.
        /// </summary>
        public TransferTasksRecoveryFactory(ISourceAccessManager accessManager, ITransferTasksFactory tasksFactory, ITransferTasksManager tasksManager, IUploadTasksStatistics statistics, IGuiDispatcher guiProvider)
            {
            if (tasksFactory == null)
                {
                throw new ArgumentNullException("tasksFactory");
                }
            if (tasksManager == null)
                {
                throw new ArgumentNullException("tasksManager");
                }
            if (statistics == null)
                {
                throw new ArgumentNullException("statistics");
                }
            if (guiProvider == null)
                {
                throw new ArgumentNullException("guiProvider");
                }

            _tasksFactory = tasksFactory;
            _tasksManager = tasksManager;
            _uploadTasksStatistics = statistics;

            // Both providers are built once here and shared by every record this factory
            // initializes, so an all-files answer given to the upload provider applies to every
            // upload and commit record it serves.
            _uploadOverwriteDecisionProvider = new UploadOverwriteDecisionProvider(guiProvider);
            _downloadOverwriteDecisionProvider = new DownloadOverwriteDecisionProvider(guiProvider, true);

            // Runs after _tasksManager is assigned because it reads that field; the one token
            // fetched here goes to every upload and commit record.
            _uploadToken = _tasksManager.GetUploadToken();
            _accessManager = accessManager;
            }

        /// <summary>
        /// Not set by the constructor; until it is assigned, upload and commit records receive null
        /// here, and their recovery calls TryRecover on it.
        /// </summary>
        public ISynchronizationManager SynchronizationManager
            {
            set
                {
                synchronizationManager = value;
                }
            }


        #region Implementation of ICrashRecoveryFactory

        /// <summary>
        /// Tests whether <see cref="TransferTasksRecoveryFactory"/> can handle objects of type corresponding to <paramref name="t"/>
        /// </summary>
        /// <param name="t">Type of object to manipulate with</param>
        /// <returns>
        /// [true] if it can handle object of the given type as an argument
        /// <para>[false] otherwise</para>
        /// </returns>
        public bool CanHandleType(Type t)
            {
            // Matches exact types only, so a subclass of one of the four record types is refused;
            // a null argument throws NullReferenceException from Equals.
            if (t.Equals(typeof(UploadTransferTaskRecoveryInfo)))
                {
                return true;
                }
            if (t.Equals(typeof(DownloadTransferTaskRecoveryInfo)))
                {
                return true;
                }
            if (t.Equals(typeof(CommitTransferTaskRecoveryInfo)))
                {
                return true;
                }
            if (t.Equals(typeof(UpdateTransferTaskRecoveryInfo)))
                {
                return true;
                }
            return false;
            }

        /// <summary>
        /// Initialize function.
        /// <para> Initialises content of <paramref name="crashRecoveryInfo"/> if needed</para> 
        /// </summary>
        /// <param name="crashRecoveryInfo">Variable to initialize</param>
        public void Initialize(ICrashRecoveryInfo crashRecoveryInfo)
            {
            // Tests the runtime type in turn; UpdateTransferTaskRecoveryInfo records, null and any
            // other object pass every branch and are left unchanged.
            if(crashRecoveryInfo is UploadTransferTaskRecoveryInfo)
                {
                (crashRecoveryInfo as UploadTransferTaskRecoveryInfo).InitializeTask(_accessManager, _tasksFactory, _tasksManager, _uploadTasksStatistics, _uploadOverwriteDecisionProvider, synchronizationManager, _uploadToken);
                }
            else
                {
                if (crashRecoveryInfo is CommitTransferTaskRecoveryInfo)
                    {
                    (crashRecoveryInfo as CommitTransferTaskRecoveryInfo).InitializeTask(_accessManager, _tasksFactory, _tasksManager, _uploadTasksStatistics, _uploadOverwriteDecisionProvider, synchronizationManager, _uploadToken);
                    }
                else
                    {
                    if (crashRecoveryInfo is DownloadTransferTaskRecoveryInfo)
                        {
                        DownloadTransferTaskRecoveryInfo info = crashRecoveryInfo as DownloadTransferTaskRecoveryInfo;
                        // Download records take only the factory, manager and download decision
                        // provider, not the access manager, statistics, synchronization manager or
                        // token.
                        info.InitializeTask(_tasksFactory, _tasksManager, _downloadOverwriteDecisionProvider);

                        // Raised after InitializeTask returns, so handlers get a record whose
                        // services are already set.
                        OnDownloadTaskRecoveryInfoInitialized(new DownloadTaskRecoveryInfoInitializedEventArgs(info));
                        }
                    }
                }
            }

        /// <summary>
        /// Occurs when description of download task <see cref="DownloadTransferTaskRecoveryInfo"/> is initialized
        /// </summary>
        public event EventHandler<DownloadTaskRecoveryInfoInitializedEventArgs> DownloadTaskRecoveryInfoInitialized
            {
            // Subscriptions are kept in initializedEvent rather than a compiler-generated delegate
            // field, and raising goes through the same wrapper.
            add
                {
                initializedEvent.AddHandler(value);
                }
            remove
                {
                initializedEvent.RemoveHandler(value);
                }
            }

        /// <summary>
        /// Field initializers run before the constructor body, so this wrapper exists before any
        /// add, remove or raise despite being declared below the event.
        /// </summary>
        private readonly ThreadSafeEventWrapper<DownloadTaskRecoveryInfoInitializedEventArgs> initializedEvent = new ThreadSafeEventWrapper<DownloadTaskRecoveryInfoInitializedEventArgs>();

        /// <summary>
        /// Virtual so a subclass can act on the notification; the factory itself is passed as
        /// sender.
        /// </summary>
        protected virtual void OnDownloadTaskRecoveryInfoInitialized(DownloadTaskRecoveryInfoInitializedEventArgs e)
            {
            initializedEvent.Raise(this, e);  
            }

        #endregion
        }
    }
