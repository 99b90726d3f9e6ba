/*
 * Serializable crash-recovery record for an upload task. It stores the base paths, action, trial
 * number and GUI context together with three settings copied from the task's remote file
 * description: encryption type, package compression and indexing. The overwrite decision provider
 * and the token are runtime-only and not serialized, so after a restore they are null until the
 * three-argument InitializeTask supplies them. Derived classes read all of these through the
 * protected properties when rebuilding a task.
 */
using System;
using System.Runtime.Serialization;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using Newtonsoft.Json.Linq;

namespace LorvaRex.TransferTasksResore
{
    [Serializable]
    public abstract class BaseUploadTransferTaskRecoveryInfo : TransferTaskRecoveryInfo
    {
        /// <summary>
        /// Marked optional so that serialized data without these fields still deserializes; the
        /// fields then keep their default of false.
        /// </summary>
        [OptionalField]
        readonly bool _index;
        [OptionalField]
        readonly bool _compressPackages;
        /// <summary>
        /// Not marked optional, so serialized data missing this field is not accepted.
        /// </summary>
        readonly EncryptionType _encryptionType;

        /// <summary>
        /// Never persisted, so both are null after deserialization until InitializeTask runs.
        /// </summary>
        [NonSerialized] IUploadOverwriteDecisionProvider _decisionProvider;
        [NonSerialized] ITransferToken _token;

        /// <summary>
        /// Reads task.RemoteFileDescription three times, so that description must be present.
        /// </summary>
        public BaseUploadTransferTaskRecoveryInfo(IUploadTransferTask task)
            : base(task.LocalPath, task.RemotePath, task.Action, task.TrialNumber, task.GuiContext)
        {
            _encryptionType = task.RemoteFileDescription.Encryption;
            _compressPackages = task.RemoteFileDescription.CompressPackages;
            _index = task.RemoteFileDescription.Index;
        }

        protected bool Index
        {
            get { return _index; }
        }

        protected bool CompressPackages
        {
            get { return _compressPackages; }
        }

        protected EncryptionType EncryptionType
        {
            get { return _encryptionType; }
        }

        protected IUploadOverwriteDecisionProvider DecisionProvider
        {
            get { return _decisionProvider; }
        }

        protected ITransferToken Token
        {
            get { return _token; }
        }

        /// <summary>
        /// The base overload runs first, then the runtime-only collaborators are stored for the
        /// derived class to use when rebuilding the task.
        /// </summary>
        protected void InitializeTask(ITransferTasksManager tasksManager, IUploadOverwriteDecisionProvider decisionProvider, ITransferToken token)
        {
            InitializeTask(tasksManager);
            _decisionProvider = decisionProvider;
            _token = token;
        }
    }
}
