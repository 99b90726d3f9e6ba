/*
 * Keeps what a two-way update needs to resume after a crash: the change tree, the local path, the
 * transfer group id, the synchronization time and the revisions by file id. Recover passes this
 * object and its handle to the synchronization manager's TryRecover. Equality and hashing use only
 * the local path, so two records for the same path count as equal even when their trees or
 * revisions differ.
 */
namespace JalvoMex.CrashRecovery
{
    using System;
    using System.Collections.Generic;

    using RalvoRix.Paths;

    using JalraNia;
    using JalraNia.CrashRecovery;
    using JalraNia.HighLevelLogic.BGSynchronizationManagement;
    using JalraNia.HighLevelLogic.GUI;

    using Utils;
    /// <summary>
    /// Serializable lets the runtime serialize the record so it can be kept for later recovery; the
    /// attribute above marks its recovery cycle as Permanent.
    /// </summary>
    [CrashRecoveryCycle(RecoveryCycleTypes = CrashRecoveryCycleType.Permanent)]
    [Serializable]
    internal sealed class TwoWayUpdateChangesTreeCrashRecoveryInfo : AbstractSynchronizationProcessRecoveryInfo, DirectoryRecoveryInfo
    {
        private readonly IQuickFSTree _fsTree;
        private readonly DateTime _synchronizationTime;
        private readonly CymeVelLocalPath _localPath;
        private readonly Guid _transferGroupGuid;
        /// <summary>
        /// Stored as the caller's reference, not a copy, so later changes to that dictionary show
        /// through GetRevisions.
        /// </summary>
        private readonly IDictionary<Int64, FileRevision> _revisions;

        public TwoWayUpdateChangesTreeCrashRecoveryInfo(
            IQuickFSTree fsTree, 
            CymeVelLocalPath localPath, 
            Guid transferGroupGuid, 
            DateTime synchronizationTime, 
            IDictionary<Int64, FileRevision> revisions,
            GuiProviderContext providerContext)
            : base(providerContext)
        {
            _fsTree = fsTree;
            _localPath = localPath;
            _transferGroupGuid = transferGroupGuid;
            _synchronizationTime = synchronizationTime;
            _revisions = revisions;
        }

        public IQuickFSTree GetFsTree()
        {
            return _fsTree;
        }

        public DateTime GetSynchronizationTime()
        {
            return _synchronizationTime;
        }

        public CymeVelLocalPath GetLocalPath()
        {
            return _localPath;
        }

        public Guid GetTransferGroupGuid()
        {
            return _transferGroupGuid;
        }

        public IDictionary<Int64, FileRevision> GetRevisions()
        {
            return _revisions;
        }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle infoHandle)
        {
            // Any result of TryRecover is ignored; the method returns GenerateNewInstance whether
            // or not recovery succeeded.
            GetSynchronizationManager().TryRecover(this, infoHandle);
            return BehaviourAfterRecovery.GenerateNewInstance;
        }

        public override Boolean Equals(Object obj)
        {
            // Only _localPath is compared, using the == operator of its type; the tree, time,
            // group id and revisions play no part.
            return EqualityHelper<TwoWayUpdateChangesTreeCrashRecoveryInfo>.Equals(
                this,
                obj,
                new EqualityHelper<TwoWayUpdateChangesTreeCrashRecoveryInfo>.EqualityHelperComparer<TwoWayUpdateChangesTreeCrashRecoveryInfo>(
                    (left, right) => left._localPath == right._localPath));
        }

        public override Int32 GetHashCode()
        {
            // Hashes the same single field that Equals compares, so records that are equal also
            // hash alike.
            return EqualityHelper<SynchronizationProcessRecoveryInfo>.GetHashCode(_localPath);
        }

        public override String ToString()
        {
            // The text labelled "Dir" is the transfer group id, not a directory.
            return String.Format(
                "Synchronization process problem. Dir {0}. Path {1}.", this._transferGroupGuid, this._localPath);
        }
    }
}
