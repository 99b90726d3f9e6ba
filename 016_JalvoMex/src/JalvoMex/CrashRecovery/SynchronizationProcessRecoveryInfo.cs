/*
 * Crash-recovery record for one local synchronization process, identified by a local path and a
 * transfer group Guid. Recovery passes the record to the synchronization manager's TryRecover.
 * Equality and hashing depend only on the local path, so two records for the same path but
 * different Guids count as the same entry, for example in a set.
 */
using System;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using UsnJorunalReader.Exceptions;
using JalraNia.HighLevelLogic.GUI;
using RalvoRix;
using RalvoRix.Paths;
using Utils;

namespace JalvoMex.CrashRecovery
{
    [Serializable]
    [CrashRecoveryCycle(RecoveryCycleTypes = CrashRecoveryCycleType.RepetingOnFail)]
    sealed partial class SynchronizationProcessRecoveryInfo : AbstractSynchronizationProcessRecoveryInfo, LocalSyncInfo
    {
        /// <summary>
        /// Both values can be replaced through the public setters at any time, which also changes
        /// the result of Equals and GetHashCode.
        /// </summary>
        CymeVelLocalPath _localPath;
        Guid _transferGroupGuid;
        #region LocalSyncInfo Members

        public CymeVelLocalPath GetLocalPath()
        {
            return _localPath;
        }

        public void SetLocalPath(CymeVelLocalPath localPath)
        {
            _localPath = localPath;
        }

        public Guid GetTransferGroupGuid()
        {
            return _transferGroupGuid;
        }

        public void SetTransferGroupGuid(Guid transferGroupGuid)
        {
            _transferGroupGuid = transferGroupGuid;
        }

        #endregion

        #region AbstractSynchronizationProcessRecoveryInfo overrides
        /// <summary>
        /// This relies on Init having set the manager. TryRecover's result is ignored, and
        /// ReformIfAppropriate is always returned.
        /// </summary>
        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashInfoHandle)
        {
            GetSynchronizationManager().TryRecover(this, crashInfoHandle);

            return BehaviourAfterRecovery.ReformIfAppropriate;
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// EqualityHelper applies the lambda to decide equality, and only the local path is
        /// compared; the Guid plays no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            return EqualityHelper<SynchronizationProcessRecoveryInfo>.Equals(this, obj,
            (x, y) => { return x.GetLocalPath() == y.GetLocalPath(); });
        }

        /// <summary>
        /// Hashes the same single value that Equals compares, so records that are equal get equal
        /// hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return EqualityHelper<SynchronizationProcessRecoveryInfo>.GetHashCode
                (
                    GetLocalPath()
                );
        }

        /// <summary>
        /// Includes the Guid for diagnostics, even though it is not part of equality.
        /// </summary>
        public override string ToString()
        {
            return string.Format("SYNCHRONIZED Item Guid = {0} localpath = {1} ", _transferGroupGuid, _localPath);
        }
        #endregion
    }
}
