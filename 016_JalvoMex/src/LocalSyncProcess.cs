using System;
using System.Diagnostics;
using RalvoRix.Paths;
using JalvoMex.CrashRecovery;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using Utils;

/// <summary>
/// This task synchronizes a changes tree that was captured at a fixed time, either created fresh or
/// recovered after a crash.
/// </summary>
internal sealed class LocalSyncProcess : RecoverableTransferTask<SyncElementInfo>
{
    private readonly DateTime timeForPath;
    private bool uploadCompleted;

    /// <summary>
    /// Constructs synchronization process recovering from crash storage
    /// </summary>
    /// <param name="recoveryInfo">Opaque object containing all information necessary to recover process state</param>
    /// <param name="crashRecoveryInfoHandle">Interface to memorize crucial steps</param>
    /// <param name="eventSink">Synchronization events receiver</param>
    /// <param name="synchronizationDatabase">Synchronization database</param>
    /// <param name="uploadTasksStatistics">Classifiacator of tasks</param>
    /// <param name="crashRecoveryManager">Crash recovery manager</param>
    /// <param name="recoveryInfoFactory">Factory for creatin info objects</param>
    /// <param name="registry">Registered synchronization jobs</param>
    /// <param name="diagnosticTraceHandle">Trace to report diagnostic messages</param>
    public LocalSyncProcess(SyncElementInfo recoveryInfo,
                            ICrashRecoveryInfoHandle crashRecoveryInfoHandle,
                            SyncEventSink eventSink,
                            ISynchronizationDatabase synchronizationDatabase,
                            IUploadTasksStatistics uploadTasksStatistics,
                            ICrashRecoveryManager crashRecoveryManager,
                            SynchronizationProcessRecoveryInfoFactory recoveryInfoFactory,
                            PathCache<SyncJob> registry,
                            SmartTraceHandle diagnosticTraceHandle)
        : base(registry, recoveryInfo, crashRecoveryInfoHandle, crashRecoveryManager, recoveryInfoFactory,
                 uploadTasksStatistics, ((ISynchronizationProcessRecoveryInfo)recoveryInfo).GuiContext, eventSink, diagnosticTraceHandle)
    {
        if (eventSink == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673064504));
        if (synchronizationDatabase == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673064470));

        // The tree and time are restored from recovery info, so a resumed run works on the same
        // snapshot as the original run.
        FsTree = recoveryInfo.GetFsTree();
        timeForPath = recoveryInfo.GetSynchronizationTime();

        diagnosticTraceHandle.TraceEvent(TraceEventType.Verbose, EmbeddedStrings.LookupString(1673064463),
            new object[] { FsTree.GetStringDescription() });
    }

    /// <summary>
    /// Constructs synchronization process over provided tree
    /// </summary>
    /// <param name="path">"Node" of synchronizing subtree</param>
    /// <param name="fsTree">Synchronization tree</param>
    /// <param name="synchronizationTime">Time of synchronization</param>
    /// <param name="eventSink">Synchronization events receiver</param>
    /// <param name="synchronizationDatabase">Synchronization database</param>
    /// <param name="crashRecoveryManager">Crash recovery manager</param>
    /// <param name="recoveryInfoFactory">Factory for creatin info objects</param>
    /// <param name="registry">Registered synchronization jobs</param>
    /// <param name="progressContext">Interface to receive progress info about current synchronization propagation</param>
    /// <param name="diagnosticTraceHandle">Trace to report diagnostic messages</param>
    public LocalSyncProcess(IBardLocalPath path,
                            IQuickFSTree fsTree,
                            DateTime synchronizationTime,
                            SyncEventSink eventSink,
                            ISynchronizationDatabase synchronizationDatabase,
                            ICrashRecoveryManager crashRecoveryManager,
                            SynchronizationProcessRecoveryInfoFactory recoveryInfoFactory,
                            PathCache<SyncJob> registry,
                            GuiProviderContext progressContext,
                            SmartTraceHandle diagnosticTraceHandle)
        : base(path, registry, crashRecoveryManager, recoveryInfoFactory, progressContext, eventSink, diagnosticTraceHandle)
    {
        if (eventSink == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673064504));
        if (synchronizationDatabase == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673064470));

        FsTree = fsTree;
        timeForPath = synchronizationTime;

        diagnosticTraceHandle.TraceEvent(TraceEventType.Verbose, EmbeddedStrings.LookupString(1673064463),
            new object[] { FsTree.GetStringDescription() });
    }

    protected override SyncElementInfo CreateRecoveryInfo()
    {
        SynchronizationProcessRecoveryInfoFactory factory = RecoveryInfoFactory;
        IBardLocalPath localPath = GetLocalPath();
        // Guid.Empty is stored when there is no transfer group yet.
        Guid transferGroupId = (GetTransferGroup() != null) ? GetTransferGroup().TransferGroupId : Guid.Empty;

        return factory.CreateChangesTreeRecoveryInfo(localPath, transferGroupId, FsTree, timeForPath, GetGuiContext());
    }

    public override TransferOutcome ExecuteTransfer(ITransferToken token)
    {
        TransferOutcome result;
        // This assumes some registered job covers the path, since a null result would throw on the
        // next line.
        SyncJob job = Registry.FindClosestEntry(GetLocalPath());
        job.ConfirmState(true);

        if (job.SyncType() == SynchronizationType.StandardDirecory)
        {
            // Standard directory jobs are handed to the scheduler, and this task reports
            // Succeeded once they are scheduled.
            Context.ScheduleDirectorySynchronization(job, GetLocalPath().GetRoot(), FsTree, GetTransferGroup(), token);
            return TransferOutcome.Succeeded;
        }

        try
        {
            Context.DoLocalDirectoryFullUploading(job, GetLocalPath().GetRoot(), FsTree, GetTransferGroup(), token);
            uploadCompleted = true;
            result = TransferOutcome.Succeeded;
        }
        catch (Exception)
        {
            result = TransferOutcome.Failed;
        }

        return result;
    }

    /// <summary>
    /// Determines if this synchronization is up to date
    /// </summary>
    public override bool CanContinue()
    {
        SyncJob job = Context.GetRegistry().FindClosestEntry(GetLocalPath());
        job.ConfirmState(true);
        // An initial upload is up to date only if the upload step in this task actually succeeded.
        if (job.SyncType() == SynchronizationType.InitialUpload)
            return uploadCompleted;

        // For other job types, the answer comes from the source task result computed for the same
        // tree and timestamp.
        return SyncEventSink.SyncResult.Succeeded ==
                 Context.GetLocalSourceTaskResult(job,
                                            GetLocalPath().GetRoot(),
                                            FsTree,
                                            GetTransferGroup().SourceConnection,
                                            GetTransferGroup().GuiContext,
                                            timeForPath);
    }

    /// <summary>
    /// Reports progress of provided tree
    /// </summary>
    /// <param name="tree">Synchronization tree representing current snapshot</param>
    public override void SetFsTree(IQuickFSTree tree)
    {
        SyncJob job = Context.GetRegistry().FindClosestEntry(GetLocalPath());
        // Progress is reported only for standard directory jobs; other job types ignore the tree.
        if (job.SyncType() == SynchronizationType.StandardDirecory)
            Context.ReportDirectoryProgress(tree, GetFsTree());
    }
}
