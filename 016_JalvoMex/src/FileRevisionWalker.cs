using System;
using System.Collections.Generic;
using System.Diagnostics;
using JalvoMex;
using JalvoMex.CrashRecovery;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using Utils;

/// <summary>
/// This task takes the server's changes of a two-way root over: the tree holds what the revision
/// comparison found (files to download or update, elements deleted on the server), the revisions
/// are the server's revisions of the changed folders, stored once the changes are queued.
/// </summary>
internal sealed class FileRevisionWalker : RecoverableTransferTask<DirectoryRecoveryInfo>
{
    private readonly DateTime synchronizationTime;
    private readonly IDictionary<long, FileRevision> revisions;

    /// <summary>
    /// Constructs the task over the tree of a revision comparison
    /// </summary>
    public FileRevisionWalker(IBardLocalPath path,
                              SyncEventSink eventSink,
                              IQuickFSTree fsTree,
                              DateTime synchronizationTime,
                              IDictionary<long, FileRevision> revisions,
                              PathCache<SyncJob> registry,
                              ICrashRecoveryManager crashRecoveryManager,
                              SynchronizationProcessRecoveryInfoFactory recoveryInfoFactory,
                              GuiProviderContext progressContext,
                              SmartTraceHandle diagnosticTraceHandle)
        : base(path, registry, crashRecoveryManager, recoveryInfoFactory, progressContext, eventSink, diagnosticTraceHandle)
    {
        if (eventSink == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673064504));

        FsTree = fsTree;
        this.synchronizationTime = synchronizationTime;
        this.revisions = revisions;

        diagnosticTraceHandle.TraceEvent(TraceEventType.Verbose, EmbeddedStrings.LookupString(1673064463),
            new object[] { FsTree.GetStringDescription() });
    }

    /// <summary>
    /// Constructs the task from its recovery record
    /// </summary>
    public FileRevisionWalker(PathCache<SyncJob> registry,
                              DirectoryRecoveryInfo recoveryInfo,
                              ICrashRecoveryInfoHandle crashRecoveryInfoHandle,
                              ICrashRecoveryManager crashRecoveryManager,
                              SynchronizationProcessRecoveryInfoFactory recoveryInfoFactory,
                              IUploadTasksStatistics uploadTasksStatistics,
                              SyncEventSink eventSink,
                              GuiProviderContext progressContext,
                              SmartTraceHandle diagnosticTraceHandle)
        : base(registry, recoveryInfo, crashRecoveryInfoHandle, crashRecoveryManager, recoveryInfoFactory,
                 uploadTasksStatistics, progressContext, eventSink, diagnosticTraceHandle)
    {
        if (eventSink == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673064504));

        FsTree = recoveryInfo.GetFsTree();
        synchronizationTime = recoveryInfo.GetSynchronizationTime();
        revisions = recoveryInfo.GetRevisions();

        diagnosticTraceHandle.TraceEvent(TraceEventType.Verbose, EmbeddedStrings.LookupString(1673064463),
            new object[] { FsTree.GetStringDescription() });
    }

    protected override DirectoryRecoveryInfo CreateRecoveryInfo()
    {
        Guid transferGroupId = (GetTransferGroup() != null) ? GetTransferGroup().TransferGroupId : Guid.Empty;
        return RecoveryInfoFactory.CreateTwoWayUpdateRecoveryInfo(GetLocalPath(), transferGroupId, FsTree, synchronizationTime,
            revisions, GetGuiContext());
    }

    public override TransferOutcome ExecuteTransfer(ITransferToken token)
    {
        SyncJob job = Registry.FindClosestEntry(GetLocalPath());
        if (job == null || !job.ConfirmState(true))
            return TransferOutcome.Failed;

        try
        {
            Context.DoLocalDirectoryFullUploading(job, GetLocalPath().GetRoot(), FsTree, GetTransferGroup(), token);
            Context.ConfirmRevisions(revisions);
        }
        catch (Exception)
        {
            return TransferOutcome.Failed;
        }

        return TransferOutcome.Succeeded;
    }

    /// <summary>
    /// A later comparison of the same path replaces one that has not been bound yet.
    /// </summary>
    public override bool IsSameTarget(FileTransferTask task)
    {
        FileRevisionWalker other = task as FileRevisionWalker;
        return other != null && GetState() == RecoveryState.Unbinded && other.GetLocalPath() == GetLocalPath();
    }

    /// <summary>
    /// A walker restored from its record queues its changes again: the folders' revisions were
    /// stored when they were first queued, so no later comparison finds them.
    /// </summary>
    public override bool ShouldAbort()
    {
        return true;
    }

    public override void SetFsTree(IQuickFSTree tree)
    {
    }
}
