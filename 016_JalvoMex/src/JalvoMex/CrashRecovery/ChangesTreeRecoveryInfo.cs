/*
 * Crash-recovery record for a changes tree. It keeps the file-system tree, the synchronization
 * attempt requests tied to it and the synchronization time. When recovered, it hands itself to the
 * synchronization manager's TryRecover. The attribute requests the RepetingOnFail recovery cycle.
 */
using System;
using System.Collections.Generic;

using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace JalvoMex.CrashRecovery
{
    [Serializable]
    [CrashRecoveryCycle(RecoveryCycleTypes = CrashRecoveryCycleType.RepetingOnFail)]
    sealed class ChangesTreeRecoveryInfo : AbstractSynchronizationProcessRecoveryInfo, SyncElementInfo
    {
        private readonly IQuickFSTree _fsTree;
        private readonly ICollection<ISynchronizationAttemptRequestForRecovery> _requests;
        private readonly DateTime _synchronizationTime;

        /// <summary>
        /// The tree and the requests are required, while syncTime is stored as given. The GUI
        /// context goes to the base class.
        /// </summary>
        public ChangesTreeRecoveryInfo(IQuickFSTree fsTree, ICollection<ISynchronizationAttemptRequestForRecovery> requests, DateTime syncTime, GuiProviderContext guiProviderContext)
            : base(guiProviderContext)
        {
            if (fsTree == null)
                throw new ArgumentNullException("fsTree");

            if (requests == null)
                throw new ArgumentNullException("requests");

            _fsTree = fsTree;
            _requests = requests;
            _synchronizationTime = syncTime;
        }

        #region SyncElementInfo Members
        /// <summary>
        /// These accessors return the stored references themselves, so callers that change the
        /// requests collection change this record's contents.
        /// </summary>
        public IQuickFSTree GetFsTree()
        {
            return _fsTree;
        }

        public ICollection<ISynchronizationAttemptRequestForRecovery> GetRequests()
        {
            return _requests;
        }

        public DateTime GetSynchronizationTime()
        {
            return _synchronizationTime;
        }

        #endregion

        #region AbstractSynchronizationProcessRecoveryInfo overrides
        /// <summary>
        /// Init must have supplied the manager first. TryRecover's result is not used, and
        /// ReformIfAppropriate is always returned.
        /// </summary>
        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecovInfoHandle)
        {
            GetSynchronizationManager().TryRecover(this, crashRecovInfoHandle);
            return BehaviourAfterRecovery.ReformIfAppropriate;
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// string.Format with no arguments just returns this fixed text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ChangesTree recover Info");
        }

        #endregion
    }
}
