/*
 * Records a pending commit of uploaded data so recovery can hand it back to background
 * synchronization, in both the background and predefined cycles. The group guid and VSS flag are
 * serialized. The task factory, synchronization manager and source manager arrive through
 * InitializeTask after loading. Recovery queues no task: once the local file is confirmed, it asks
 * the synchronization manager to recover and reports success whatever that call returns.
 */
using System;
using System.Runtime.Serialization;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using LorvaRex.TransferTasksResore;


namespace LorvaRex.TransferTasksResore
    {
    /// <summary>
    /// Describes a task of commitment of some data at server. It has generals informaton and independent from file properies
    /// </summary>
    [Serializable]
    [CrashRecoveryCycle(RecoveryCycleTypes = CrashRecoveryCycleType.BackgroundRecovery | CrashRecoveryCycleType.PredefinedRecovery)]
    public class CommitTransferTaskRecoveryInfo : BaseUploadTransferTaskRecoveryInfo, ICrashRecoveryInfo
        {
        #region Variables

        /// <summary>
        /// OptionalField lets streams without these fields load, leaving an empty group guid and a
        /// false VSS flag.
        /// </summary>
        [OptionalField]
        private Guid _uploadTransferGroupGuid;

        [OptionalField]
        private bool _forceVSS;

        [NonSerialized]
        private ITransferTasksFactory _tasksFactory;

        [NonSerialized]
        private ISynchronizationManager _synchronizationManager;

        [NonSerialized]
        private ISourceAccessManager _sourceManager;
        #endregion

        #region Constructors

        public CommitTransferTaskRecoveryInfo(IUploadTransferTask task, Guid uploadGroupGuid, bool forceVSS) : base(task)
            {
            _uploadTransferGroupGuid = uploadGroupGuid;
            _forceVSS = forceVSS;
            }
        #endregion

        #region Public properties

        public Guid TransferGroup
            {
            get
                {
                return _uploadTransferGroupGuid;
                }
            set
                {
                _uploadTransferGroupGuid = value;
                }
            }
        public void InitializeTask(ISourceAccessManager sourceManager, ITransferTasksFactory tasksFactory, ITransferTasksManager tasksManager, IUploadTasksStatistics statistics, IUploadOverwriteDecisionProvider decisionProvider, ISynchronizationManager synchronization, ITransferToken token)
            {
            // Must run before recovery, because the guard in RecoverInternal requires the factory
            // and the three services the base overload keeps.
            InitializeTask(tasksManager, decisionProvider, token);

            _tasksFactory = tasksFactory;
            _synchronizationManager = synchronization;
            _sourceManager = sourceManager;
            }
        #endregion

        #region Protected methods
        protected override bool RecoverInternal(ICrashRecoveryInfoHandle handle)
            {
            // Throws NullReferenceException when InitializeTask has not run.
            if (_tasksFactory == null || TasksManager == null || DecisionProvider == null || Token == null)
                {
                throw new NullReferenceException("Cannot initialize task from process which arguments were not specified");
                }

            //check whether file still exists and access it
            ISourceConnection connection = _sourceManager.CreateConnection(LocalPath);
            // A missing local file returns false without contacting the synchronization manager.
            if (!connection.Exists(LocalPath))
                {
                return false;
                }

            //stop backgound file synchronization -- may be not existed or in case of "this" file background synchronisation is to process this file -- try to recover VSS stuff
            _synchronizationManager.TryRecover(this, handle);
            // Reported as recovered whatever TryRecover returned.
            return true;
            }
        #endregion
        }
    }
