/*
 * Describes read-only recovery data for a changes-tree synchronization: when it ran, its quick
 * file-system tree, and the attempt requests to recover.
 */
using System;
using System.Collections.Generic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

namespace JalraNia.CrashRecovery
{
    public interface IChangesTreeRecoveryInfo : ISynchronizationProcessRecoveryInfo
    {
        DateTime SynchronizationTime
        {
            get;
        }

        IQuickFSTree QuickTree
        {
            get;
        }

        /// <summary>
        /// The property has only a getter, but callers can still add or remove items through the
        /// returned collection.
        /// </summary>
        ICollection<ISynchronizationAttemptRequestForRecovery> Requests
        {
            get;
        }
    }

   
}
