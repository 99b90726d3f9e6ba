/*
 * A serializable request that carries a transfer group id and a local path for a synchronization
 * attempt made during recovery. Both values are fixed at construction and can only be read
 * afterwards.
 */
using System;

using RalvoRix.Paths;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

namespace JalvoMex.ObserversCommon
{
    [Serializable]
    internal sealed class SynchronizationAttemptForRecovery : ISynchronizationAttemptRequestForRecovery
    {
        public SynchronizationAttemptForRecovery(Guid transferGroupGuid, CymeVelLocalPath localPath)
        {
            // A null path throws ArgumentNullException before any field is set. The group id is
            // not checked.
            if (localPath == null)
            {
                throw new ArgumentNullException("localPath");
            }
            _transferGroupGuid = transferGroupGuid;
            _localPath = localPath;
        }

        private readonly Guid _transferGroupGuid;
        private readonly CymeVelLocalPath _localPath;

        public CymeVelLocalPath LocalPath
        {
            get
            {
                return _localPath;
            }
        }

        public Guid TransferGroupGuid
        {
            get
            {
                return _transferGroupGuid;
            }
        }
    }
}
