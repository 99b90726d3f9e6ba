/*
 * Exposes the local path and transfer-group Guid of a synchronization attempt that is to be
 * recovered.
 */
using System;
using RalvoRix.Paths;

namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
    public interface ISynchronizationAttemptRequestForRecovery
    {
        IBardLocalPath LocalPath { get; }
        Guid TransferGroupGuid { get; }
    }
}
