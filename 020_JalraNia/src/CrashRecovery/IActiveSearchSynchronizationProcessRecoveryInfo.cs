/*
 * Describes read-only recovery data for an active-search synchronization process: its local path
 * and its transfer group identifier.
 */
using System;
using RalvoRix.Paths;

namespace JalraNia.CrashRecovery
{
    public interface IActiveSearchSynchronizationProcessRecoveryInfo:  ISynchronizationProcessRecoveryInfo
    {
        IBardLocalPath LocalPath
        {
            get;
        }

        Guid TransferGroupGuid
        {
            get;
        }
    }
}
