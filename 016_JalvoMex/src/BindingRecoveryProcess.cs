/*
 * Recoverable transfer task that uploads a folder and then runs a synchronization worker over it,
 * tracking progress through recovery states held by the base class. One constructor starts from a
 * path and the other rebuilds from a saved LocalSyncInfo; both set up a one-root QuickFSTree
 * marked for folder upload. ExecuteTransfer moves the state to BindedPending and then Completed,
 * and it reports Succeeded even when the worker throws; in that case the outcome goes to the
 * closest registered job. IsSameTarget matches only while the task is still Created or
 * BindedNewlyRecovered.
 */
using System;
using System.Diagnostics;
using UsnJorunalReader.Exceptions;
using RalvoRix.Paths;
using JalvoMex.CrashRecovery;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using Utils;

/// <summary>
/// LocalSyncInfo is the recovery record built by CreateRecoveryInfo and taken by the second
/// constructor.
/// </summary>
internal sealed class BindingRecoveryProcess : RecoverableTransferTask<LocalSyncInfo>
{
    /// <summary>
    /// Held so ExecuteTransfer can run the path synchronization; neither constructor checks it for
    /// null.
    /// </summary>
    readonly SynchronizationWorker synchronizationWorker;

    /// <summary>
    /// Constructs new instance
    /// </summary>
    /// <param name="taskRootedPath">"Node" of synchronizing subtree</param>
    /// <param name="eventSink">Synchronization events receiver</param>
    /// <param name="recoveryInfoFactory">Factory for creatin info objects</param>
    /// <param name="crashRecoveryManager">Crash recovery manager</param>
    /// <param name="registry">Registered synchronization jobs</param>
    /// <param name="synchronizationWorker">Worker synchronizing the path</param>
    /// <param name="progressContext">Interface to report progress to UI</param>
    /// <param name="diagnosticTraceHandle">Trace to report diagnostic messages</param>
    public BindingRecoveryProcess(IBardLocalPath taskRootedPath,
                                  SyncEventSink eventSink,
                                  SynchronizationProcessRecoveryInfoFactory recoveryInfoFactory,
                                  ICrashRecoveryManager crashRecoveryManager,
                                  PathCache<SyncJob> registry,
                                  SynchronizationWorker synchronizationWorker,
                                  GuiProviderContext progressContext,
                                  SmartTraceHandle diagnosticTraceHandle)
        : base(taskRootedPath, registry, crashRecoveryManager, recoveryInfoFactory, progressContext,
                 eventSink, diagnosticTraceHandle)
    {
        if (eventSink == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673064504));

        this.synchronizationWorker = synchronizationWorker;

        // The tree starts with only the task root, marked UploadFolder. SetFsTree ignores any
        // replacement, so this tree stays for the life of the task.
        FsTree = new QuickFSTree();
        FsTree.AddRootedPath(taskRootedPath, QuickTreeAction.UploadFolder, null);

        // Logs the tree description at Verbose level, so each task's starting tree appears in the
        // diagnostic trace.
        diagnosticTraceHandle.TraceEvent(TraceEventType.Verbose, EmbeddedStrings.LookupString(1673064463),
            new object[] { FsTree.GetStringDescription() });
    }

    /// <summary>
    /// Constructs synchronization process recovering from crash storage
    /// </summary>
    /// <param name="recoveryInfo">Opaque object containing all information necessary to recover process state</param>
    /// <param name="crashRecoveryInfoHandle">Interface to memorize crucial steps</param>
    /// <param name="synchronizationWorker">Worker synchronizing the path</param>
    /// <param name="eventSink">Synchronization events receiver</param>
    /// <param name="recoveryInfoFactory">Factory for creatin info objects</param>
    /// <param name="crashRecoveryManager">Crash recovery manager</param>
    /// <param name="uploadTasksStatistics">Classification of upload tasks</param>
    /// <param name="registry">Registered synchronization jobs</param>
    /// <param name="progressContext">Interface to report progress to UI</param>
    /// <param name="diagnosticTraceHandle">Trace to report diagnostic messages</param>
    public BindingRecoveryProcess(LocalSyncInfo recoveryInfo,
                                  ICrashRecoveryInfoHandle crashRecoveryInfoHandle,
                                  SynchronizationWorker synchronizationWorker,
                                  SyncEventSink eventSink,
                                  SynchronizationProcessRecoveryInfoFactory recoveryInfoFactory,
                                  ICrashRecoveryManager crashRecoveryManager,
                                  IUploadTasksStatistics uploadTasksStatistics,
                                  PathCache<SyncJob> registry,
                                  GuiProviderContext progressContext,
                                  SmartTraceHandle diagnosticTraceHandle)
        : base(registry, recoveryInfo, crashRecoveryInfoHandle, crashRecoveryManager, recoveryInfoFactory,
                 uploadTasksStatistics, progressContext, eventSink, diagnosticTraceHandle)
    {
        if (eventSink == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673064504));
        // Only the recovery constructor takes upload statistics; the value is passed to the base
        // class and must not be null.
        if (uploadTasksStatistics == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673066697));

        this.synchronizationWorker = synchronizationWorker;

        FsTree = new QuickFSTree();
        // GetLocalPath is read after the base constructor has run with the recovery info, so the
        // rebuilt tree is rooted at the recovered path.
        FsTree.AddRootedPath(GetLocalPath(), QuickTreeAction.UploadFolder, null);

        diagnosticTraceHandle.TraceEvent(TraceEventType.Verbose, EmbeddedStrings.LookupString(1673064463),
            new object[] { FsTree.GetStringDescription() });
    }

    protected override LocalSyncInfo CreateRecoveryInfo()
    {
        SynchronizationProcessRecoveryInfoFactory factory = RecoveryInfoFactory;
        IBardLocalPath localPath = GetLocalPath();
        // A missing transfer group is recorded as Guid.Empty rather than failing.
        Guid transferGroupId = (GetTransferGroup() != null) ? GetTransferGroup().TransferGroupId : Guid.Empty;

        return factory.CreateProcessRecoveryInfo(localPath, transferGroupId, GetGuiContext());
    }

    /// <summary>
    /// Initiates directory uploading.
    /// </summary>
    /// <param name="token"></param>
    public override TransferOutcome ExecuteTransfer(ITransferToken token)
    {
        // The upload is requested before the state moves to BindedPending.
        Context.UploadRootedPath(GetLocalPath(), GetTransferGroup());

        // From this point IsSameTarget no longer matches this task, since it accepts only Created
        // and BindedNewlyRecovered.
        UpdateState(RecoveryState.BindedPending);

        try
        {
            // The worker runs inside a trace context owned by this task, and the using block
            // disposes it even when SyncPath throws.
            using (SmartTraceHandle traceHandle = TraceSource.CreateTraceContext(
                this, TraceContextId, EmbeddedStrings.LookupString(1673065749), null, new object[0]))
                synchronizationWorker.SyncPath(GetLocalPath(), traceHandle, GetTransferGroup().GuiContext);
        }
        catch (Exception)
        {
            // Any exception from the worker is absorbed. The registered job whose path is the
            // nearest ancestor receives a synchronization walker for this path instead, and the
            // method still reports success.
            SyncJob job = Registry.FindClosestEntry(GetLocalPath());
            job.ReportOutcome(Context.GetTaskProvider().CreateSynchronizationWalker(GetLocalPath(), GetGuiContext()));
        }

        // Completed is set on both the normal path and the exception path.
        UpdateState(RecoveryState.Completed);
        return TransferOutcome.Succeeded;
    }

    public override bool IsSameTarget(FileTransferTask task)
    {
        BindingRecoveryProcess other = task as BindingRecoveryProcess;
        if (other == null)
            return false;

        // Example: a task on a folder matches another task on the same folder or on any folder
        // below it, but not one above it, and only before this task reaches BindedPending.
        return (GetState() == RecoveryState.Created || GetState() == RecoveryState.BindedNewlyRecovered) &&
               (other.GetLocalPath().Equals(GetLocalPath()) || GetLocalPath().IsAncestorOf(other.GetLocalPath()));
    }

    /// <summary>
    /// CanComplete and ShouldAbort both return true in every state.
    /// </summary>
    public override bool CanComplete()
    {
        return true;
    }

    public override bool ShouldAbort()
    {
        return true;
    }

    /// <summary>
    /// Ignores the incoming tree, so the tree built in the constructor is kept.
    /// </summary>
    public override void SetFsTree(IQuickFSTree tree)
    {
    }
}
