/*
 * Describes the crash-recovery data kept for a synchronization step: its synchronization time, a
 * change tree, a transfer group id, a local path and file revisions keyed by a long.
 */
using System;
using System.Collections.Generic;
using JalvoMex;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

internal interface DirectoryRecoveryInfo : ICrashRecoveryInfo, ISynchronizationProcessRecoveryInfo, IDisposable
{
    DateTime GetSynchronizationTime();
    IQuickFSTree GetFsTree();
    Guid GetTransferGroupGuid();
    CymeVelLocalPath GetLocalPath();
    IDictionary<long, FileRevision> GetRevisions();
}
