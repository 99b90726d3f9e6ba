/*
 * Records an interrupted upload so it can be resumed after a crash, in the background recovery
 * cycle only. The group guid, original creation time, VSS flag and GUI context are serialized. The
 * factory, statistics, group, synchronization manager and source manager are not serialized and
 * must come through InitializeTask first. RecoverInternal confirms the local file still exists and
 * lets the synchronization manager take over if it can. Otherwise it rebuilds the transfer group
 * and queues a new upload task with the stored settings.
 */
using System;
using System.Runtime.Serialization;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;


namespace LorvaRex.TransferTasksResore
    {

    #region UploadTaskRecoveryInfo
    ///<summary>
    /// Describes an uploding task being read from file and contained old names for stop synchronozation. It has generals informaton and independent from file properies
    ///</summary>
    [Serializable]
    [CrashRecoveryCycle(RecoveryCycleTypes = CrashRecoveryCycleType.BackgroundRecovery)]
    [ExclusiveCrashRecovery]
    public class UploadTransferTaskRecoveryInfo : BaseUploadTransferTaskRecoveryInfo, IUploadTransferTaskRecoveryInfo, ICrashRecoveryInfo
        {

        #region Variables

        /// <summary>
        /// VersionAdded = 2 lets records written before these fields existed still load, with an
        /// empty group guid and the creation time left to OnDeserializing.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private Guid _uploadTransferGroupGuid;

        [OptionalField(VersionAdded = 2)]
        private DateTime _originalCreationTime;

        [OptionalField]
        private bool _forceVSS;

        [OptionalField]
        private GuiProviderContext _guiCtx;
        
        /// <summary>
        /// Not serialized, so after loading these are null until InitializeTask supplies them;
        /// _transferGroup is set only inside RecoverInternal.
        /// </summary>
        [NonSerialized]
        private ITransferTasksFactory _tasksFactory;

        [NonSerialized]
        private IUploadTasksStatistics _tasksStatistics;

        [NonSerialized]
        private ITransferGroup _transferGroup;

        [NonSerialized]
        private ISynchronizationManager _synchronizationManager;

        [NonSerialized]
        private ISourceAccessManager _sourceManager;
        #endregion

        #region Constructors

        public UploadTransferTaskRecoveryInfo(IUploadTransferTask task, Guid uploadGroupGuid, DateTime originalCreationTime, bool forceVSS, GuiProviderContext guiCtx) : base(task)
            {
            _originalCreationTime = originalCreationTime;
            _uploadTransferGroupGuid = uploadGroupGuid;
            _forceVSS = forceVSS;
            _guiCtx = guiCtx;
            }
        #endregion

        #region Public properties

        /// <summary>
        /// A default guid here makes RecoverInternal create a new transfer group instead of
        /// recreating this one.
        /// </summary>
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
        #endregion

        #region Public methods

        /// <summary>
        /// Restore original creation time if needed
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        private void OnDeserializing(System.Runtime.Serialization.StreamingContext context) 
            {
            // Runs before stored field values are applied, so the field still holds its default
            // here and takes the current time. A stream carrying the field then overwrites it, and
            // only a stream without it keeps the load time.
            if (_originalCreationTime == new DateTime())
                {
                _originalCreationTime = DateTime.Now;
                }
            }
        #endregion

        #region Protected properties

        /// <summary>
        /// Get task manager currently used by implementations if needed
        /// </summary>
        protected ITransferTasksFactory TasksFactory 
            { 
            get 
                { 
                return _tasksFactory; 
                } 
            }

        #endregion

        #region Protected methods

        public void InitializeTask(ISourceAccessManager sourceManager, ITransferTasksFactory tasksFactory, ITransferTasksManager tasksManager, IUploadTasksStatistics statistics, IUploadOverwriteDecisionProvider decisionProvider, ISynchronizationManager synchronization, ITransferToken token)
            {
            // The base overload receives the manager, decision provider and token, which
            // RecoverInternal then requires through TasksManager, DecisionProvider and Token.
            InitializeTask(tasksManager, decisionProvider, token);

            _tasksFactory = tasksFactory;
            _tasksStatistics = statistics;
            _synchronizationManager = synchronization;
            _sourceManager = sourceManager;
            }

        protected override bool RecoverInternal(ICrashRecoveryInfoHandle handle)
            {
            // Fails when InitializeTask has not run, since the factory and the base-held services
            // are then null.
            if (TasksFactory == null || TasksManager == null || DecisionProvider == null || Token == null)
                {
                throw new NullReferenceException("Cannot initialize task from process which arguments were not specified");
                }

            string path = LocalPath.FullPath;

            //check whether file still exists and access it
            IFSInfo info = null;
            ISourceConnection connection = _sourceManager.CreateConnection(LocalPath);
            // A missing local file ends recovery with false before anything is queued or handed to
            // synchronization.
            if (!connection.Exists(LocalPath))
                {
                return false;
                }
            info = connection.GetInfo(LocalPath);

            //stop backgound file synchronization -- may be not existed or in case of "this" file background synchronisation is to process this file -- try to recover VSS stuff
            if (!_synchronizationManager.TryRecover(this, handle))
                {
                // Reached only when TryRecover returns false. Without a stored group guid a new
                // group is created; otherwise the group is recreated under the stored guid, so the
                // resumed upload stays in its original group.
                if (_uploadTransferGroupGuid == default(Guid))
                    {
                    _transferGroup = _tasksStatistics.CreateTransferGroup(connection, GuiContext);
                    }
                else
                    {
                    _transferGroup = _tasksStatistics.CreateTransferGroup(_uploadTransferGroupGuid, connection, GuiContext);
                    }
                RemoteFileDescription description = new RemoteFileDescription(EncryptionType, CompressPackages, Index);
                // The remote path's parent becomes the target folder and its file name the target
                // name; the stored trial number and original creation time carry into the new
                // task.
                TasksManager.AddToQueue(_tasksFactory.CreateUploadTask(LocalPath, info, RemotePath.GetParent(), RemotePath.GetFileName(), Action, AddItemEffect.None, DecisionProvider, description, _forceVSS, Token, TrialNumber, _transferGroup, _originalCreationTime));
                return true;
                }
            // TryRecover returned true, meaning the synchronization manager took the record over,
            // so nothing is queued here.
            return true;
            }

        #endregion

        /// <summary>
        /// Records of the same file and target are equal: the class is exclusive, so the upload that
        /// resumes a file replaces the record its interrupted upload left, and that record goes when
        /// the resumed upload finishes.
        /// </summary>
        public override bool Equals(object obj)
            {
            var other = obj as UploadTransferTaskRecoveryInfo;
            return other != null && other.LocalPath == LocalPath && other.RemotePath == RemotePath;
            }

        public override int GetHashCode()
            {
            // Hashes LocalPath alone, which stays consistent with Equals because equal records
            // share LocalPath; records of one file with different targets share a hash but stay
            // unequal.
            return LocalPath.GetHashCode();
            }

        public override string ToString()
            {
            return string.Format("SourcePath :'{0}', CompressPackages :'{1}', TempZipPath:'{2}', EncryptionType: '{3}'", RemotePath, CompressPackages, LocalPath, EncryptionType.ToString());
            }
        }
    #endregion
        }
