/*
 * Declares two disposable recovery records: one holds the synchronization time, a change tree and
 * the recovery requests, and the other holds a local path and a transfer group id.
 */
using RalvoRix.Paths;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using System;
using System.Collections.Generic;
using JalraNia.CrashRecovery;

internal interface SyncElementInfo : ICrashRecoveryInfo, ISynchronizationProcessRecoveryInfo, IDisposable
{
    DateTime GetSynchronizationTime();
    IQuickFSTree GetFsTree();
    ICollection<ISynchronizationAttemptRequestForRecovery> GetRequests();
}

internal interface LocalSyncInfo : ICrashRecoveryInfo, ISynchronizationProcessRecoveryInfo, IDisposable
{
    CymeVelLocalPath GetLocalPath();
    Guid GetTransferGroupGuid();
}
