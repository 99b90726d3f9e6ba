/*
 * Base for transfer tasks that keep a crash-recovery record while they wait for or run a transfer
 * group. A task is built either fresh, starting Unbinded, or from a stored recovery record. In the
 * second case it recreates the group named in the record and starts BindedNewlyRecovered. Bind and
 * Unbind attach and detach a transfer group, and each re-registers the recovery record so the
 * stored group id follows the binding. Run needs a bound group; it either runs ExecuteTransfer or
 * postpones, and it always releases the preparing handle. When the group raises GroupObsoleted,
 * the task either completes and disposes itself, which removes its recovery record, or it unbinds.
 */
using System;
using System.Diagnostics;
using JalvoMex;
using JalvoMex.CrashRecovery;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using Utils;

/// <summary>
/// TRecoveryInfo is the record type that subclasses build in CreateRecoveryInfo. It is registered
/// with the crash recovery manager, and RecoveryHandle is the handle later used to remove it.
/// </summary>
internal abstract class RecoverableTransferTask<TRecoveryInfo> : FileTransferTask, IDisposable
    where TRecoveryInfo : class, ICrashRecoveryInfo
{
    protected TRecoveryInfo RecoveryInfo;
    protected SynchronizationProcessRecoveryInfoFactory RecoveryInfoFactory;
    protected ITransferGroupPreparingHandle PreparingHandle;
    protected PathCache<SyncJob> Registry;
    protected SmartTraceSource TraceSource;
    protected Guid TraceContextId;
    protected ICrashRecoveryInfoHandle RecoveryHandle;
    protected SyncEventSink Context;
    private readonly ICrashRecoveryManager recoveryManager;
    private readonly IBardLocalPath localPath;
    private ITransferGroup transferGroup;
    /// <summary>
    /// Current lifecycle state. UpdateState never stores Completed; it turns that request into
    /// Disposed.
    /// </summary>
    private RecoveryState state;
    protected IQuickFSTree FsTree;
    /// <summary>
    /// Counts Run calls, so Run can tell a task's first run from later ones.
    /// </summary>
    private int runCount;
    private readonly GuiProviderContext guiContext;

    protected abstract TRecoveryInfo CreateRecoveryInfo();

    public abstract TransferOutcome ExecuteTransfer(ITransferToken token);

    /// <summary>
    /// Shared setup for both constructors: it null-checks the manager, factory and registry, stores
    /// the collaborators, takes the trace context id and starts the trace context. Context is
    /// dereferenced for the trace source, so a null context fails here with a
    /// NullReferenceException.
    /// </summary>
    private RecoverableTransferTask(PathCache<SyncJob> registry, ICrashRecoveryManager manager, SynchronizationProcessRecoveryInfoFactory factory, SyncEventSink context, GuiProviderContext gui, SmartTraceHandle traceHandle)
    {
        if (manager == null) throw new ArgumentNullException(EmbeddedStrings.LookupString(1673066153));
        if (factory == null) throw new ArgumentNullException(EmbeddedStrings.LookupString(1673066170));
        if (registry == null) throw new ArgumentNullException(EmbeddedStrings.LookupString(1673066119));

        recoveryManager = manager;
        RecoveryInfoFactory = factory;
        Registry = registry;
        guiContext = gui;
        Context = context;

        TraceContextId = traceHandle.ContextId;
        TraceSource = Logger.GetTraceSource(SynchronizationConstants.SmartTraceName, Context.GetLoggedUserContext());

        traceHandle.StartContext();
    }

    /// <summary>
    /// Fresh task for a local source path: it has no recovery record and no group, and its state is
    /// Unbinded.
    /// </summary>
    protected RecoverableTransferTask(IBardLocalPath sourcePath, PathCache<SyncJob> registry, ICrashRecoveryManager manager, SynchronizationProcessRecoveryInfoFactory factory, GuiProviderContext gui, SyncEventSink context, SmartTraceHandle traceHandle)
        : this(registry, manager, factory, context, gui, traceHandle)
    {
        traceHandle.TraceInformation(EmbeddedStrings.LookupString(1673066213));
        state = RecoveryState.Unbinded;
        localPath = sourcePath;
    }

    /// <summary>
    /// Rebuilds a task from a stored recovery record, taking the local path and group id from that
    /// record. If the nearest registry entry for the path still has pending changes and the record
    /// names a group, the group is recreated through statistics and the task starts bound.
    /// </summary>
    protected RecoverableTransferTask(PathCache<SyncJob> registry, TRecoveryInfo recoveryInfo, ICrashRecoveryInfoHandle recoveryHandle, ICrashRecoveryManager manager, SynchronizationProcessRecoveryInfoFactory factory, IUploadTasksStatistics statistics, GuiProviderContext gui, SyncEventSink context, SmartTraceHandle traceHandle)
        : this(registry, manager, factory, context, gui, traceHandle)
    {
        if (recoveryInfo == null) throw new ArgumentNullException(EmbeddedStrings.LookupString(1673066182));
        if (recoveryHandle == null) throw new ArgumentNullException(EmbeddedStrings.LookupString(1673066198));

        RecoveryInfo = recoveryInfo;
        RecoveryHandle = recoveryHandle;

        traceHandle.TraceInformation(EmbeddedStrings.LookupString(1673066272));

        Guid transferGroupId;
        SyncEventSink.ResolveRecoveryTarget(RecoveryInfo, out localPath, out transferGroupId);

        traceHandle.TraceVerbose(EmbeddedStrings.LookupString(1673066243), transferGroupId, localPath);
        // When the entry has no pending changes, no group is created and state keeps its default
        // value.
        if (Registry.FindClosestEntry(GetLocalPath()).HasPendingChanges())
        {
            try
            {
                // A DatabaseID on the sync root selects a files transfer group tied to that id;
                // without one, a plain transfer group is created.
                long? globalversion = Registry.FindClosestEntry(GetLocalPath()).SyncRoot().DatabaseID;
                // Guid.Empty is what the upload task's CreateRecoveryInfo stores while unbound, so
                // such a record restores as Unbinded.
                if (transferGroupId != Guid.Empty)
                {
                    if (globalversion.HasValue)
                        SetTransferGroup(statistics.CreateFilesTransferGroup(transferGroupId, globalversion.Value, null, gui));
                    else
                        SetTransferGroup(statistics.CreateTransferGroup(transferGroupId, null, gui));

                    PreparingHandle = GetTransferGroup().CreatePreparingHandle();
                    // Subscribing here lets OnGroupObsoleted complete or unbind a recovered task
                    // just as it does after Bind.
                    transferGroup.GroupObsoleted += OnGroupObsoleted;
                    state = RecoveryState.BindedNewlyRecovered;
                }
                else
                    state = RecoveryState.Unbinded;
            }
            catch (ElementNotFoundException)
            {
                // An ElementNotFoundException from a lookup inside the try leaves the task
                // Unbinded instead of failing construction.
                state = RecoveryState.Unbinded;
            }
        }
    }

    public RecoveryState GetState()
    { return state; }

    /// <summary>
    /// Completed is never stored. Instead the task disposes itself, which removes the recovery
    /// record, releases the preparing handle and sets Disposed, and then the trace context is
    /// stopped. Any other state is stored as given.
    /// </summary>
    protected void UpdateState(RecoveryState newState)
    {
        using (var hndl = TraceSource.CreateTraceContext(this, TraceContextId, EmbeddedStrings.LookupString(1673065703), EmbeddedStrings.LookupString(1673065719), new object[] { state, newState }))
        {
            if (newState == RecoveryState.Completed)
            {
                Dispose();
                hndl.StopContext();
            }
            else state = newState;
        }
    }

    protected GuiProviderContext GetGuiContext()
    { return guiContext; }

    public ITransferGroup GetTransferGroup()
    { return transferGroup; }

    protected void SetTransferGroup(ITransferGroup group)
    { transferGroup = group; }

    public IQuickFSTree GetFsTree()
    { return FsTree; }

    /// <summary>
    /// A task holds at most one group, so binding twice throws. The state is left unchanged.
    /// ReplaceRecoveryInfo then re-registers the record, if one exists, so it carries the new group
    /// id.
    /// </summary>
    public void Bind(ITransferGroup group, ITransferGroupPreparingHandle preparingHandle)
    {
        using (var hndl = TraceSource.CreateTraceContext(this, TraceContextId, EmbeddedStrings.LookupString(1673065668), null))
        {
            if (transferGroup != null) throw new InvalidOperationException(EmbeddedStrings.LookupString(1673065689));

            hndl.TraceInformation(EmbeddedStrings.LookupString(1673065785), group.TransferGroupId);
            transferGroup = group;
            PreparingHandle = preparingHandle;
            transferGroup.GroupObsoleted += OnGroupObsoleted;
            ReplaceRecoveryInfo();
        }
    }

    /// <summary>
    /// Requires a bound group. Each call first sets BindedPending. The first run of a task that was
    /// not newly recovered transfers at once; any other run transfers only if ShouldAbort is true,
    /// and otherwise returns Postponed. Example: a recovered task's first Run sees
    /// BindedNewlyRecovered, and with the base ShouldAbort (false) it returns Postponed. A fresh
    /// task bound by Bind still reports Unbinded, so its first Run executes.
    /// </summary>
    public TransferOutcome Run(ITransferToken token)
    {
        using (var hndl = TraceSource.CreateTraceContext(this, TraceContextId, EmbeddedStrings.LookupString(1673065749), null))
        {
            if (GetTransferGroup() == null)
            {
                hndl.TraceEvent(TraceEventType.Error, EmbeddedStrings.LookupString(1673065853));
                throw new InvalidOperationException(EmbeddedStrings.LookupString(1673065820));
            }

            try
            {
                runCount++;
                var previousState = GetState();
                UpdateState(RecoveryState.BindedPending);

                if (runCount == 1 && previousState != RecoveryState.BindedNewlyRecovered)
                    return ExecuteTransfer(token);

                if (ShouldAbort())
                    return ExecuteTransfer(token);

                return TransferOutcome.Postponed;
            }
            finally
            {
                // The preparing handle is released whatever the outcome, including an exception
                // from ExecuteTransfer, so it is held for at most one Run.
                ReleasePreparingHandle();
            }
        }
    }

    /// <summary>
    /// Reverse of Bind; it throws when no group is bound. After detaching, ReplaceRecoveryInfo
    /// rewrites the record so the stored group matches the unbound task.
    /// </summary>
    public void Unbind()
    {
        using (var hndl = TraceSource.CreateTraceContext(this, TraceContextId, EmbeddedStrings.LookupString(1673065876), null))
        {
            if (transferGroup == null)
            {
                hndl.TraceEvent(TraceEventType.Error, EmbeddedStrings.LookupString(1673065963));
                throw new InvalidOperationException(EmbeddedStrings.LookupString(1673065935));
            }

            hndl.TraceInformation(EmbeddedStrings.LookupString(1673065936), transferGroup.TransferGroupId);
            transferGroup.GroupObsoleted -= OnGroupObsoleted;
            transferGroup = null;
            state = RecoveryState.Unbinded;
            ReleasePreparingHandle();
            ReplaceRecoveryInfo();
        }
    }

    /// <summary>
    /// Creates and registers a record only once. A task that already has one, such as a recovered
    /// task, is left as it is.
    /// </summary>
    public virtual void RegisterRecovery()
    {
        using (var hndl = TraceSource.CreateTraceContext(this, TraceContextId, EmbeddedStrings.LookupString(1673065992), null))
        {
            if (RecoveryInfo != null) return;

            RecoveryInfo = CreateRecoveryInfo();
            RecoveryHandle = recoveryManager.Register(RecoveryInfo);
            hndl.TraceEvent(TraceEventType.Verbose, EmbeddedStrings.LookupString(1673066007), RecoveryHandle.Id);
        }
    }

    /// <summary>
    /// Does nothing until a record exists. The new record is registered before the old handle is
    /// removed, so a crash between the two steps still leaves a record behind. If registration
    /// throws, the old record and handle stay in place.
    /// </summary>
    protected virtual void ReplaceRecoveryInfo()
    {
        using (var hndl = TraceSource.CreateTraceContext(this, TraceContextId, EmbeddedStrings.LookupString(1673066105), null))
        {
            if (RecoveryInfo == null) return;

            var newInfo = CreateRecoveryInfo();
            var newHandle = recoveryManager.Register(newInfo);
            hndl.TraceVerbose(EmbeddedStrings.LookupString(1673066007), newHandle.Id);

            var oldHandle = RecoveryHandle;
            RecoveryHandle = newHandle;
            RecoveryInfo = newInfo;
            hndl.TraceVerbose(EmbeddedStrings.LookupString(1673066054), oldHandle.Id);
            oldHandle.Remove();
        }
    }

    /// <summary>
    /// The handle is cleared after release, so later calls do nothing.
    /// </summary>
    protected void ReleasePreparingHandle()
    {
        if (PreparingHandle != null)
        {
            PreparingHandle.ReleaseHandle();
            PreparingHandle = null;
        }
    }

    /// <summary>
    /// Removes the recovery record, releases the preparing handle and marks the task Disposed,
    /// which makes OnGroupObsoleted ignore further events. It does not unsubscribe from the group
    /// or clear transferGroup. A second call skips the removal because the handle is already null.
    /// </summary>
    public void Dispose()
    {
        using (var hndl = TraceSource.CreateTraceContext(this, TraceContextId, EmbeddedStrings.LookupString(1673066352), null))
        {
            if (RecoveryHandle != null)
            {
                RecoveryHandle.Remove();
                RecoveryHandle = null;
            }
            ReleasePreparingHandle();
            state = RecoveryState.Disposed;
            hndl.TraceInformation(EmbeddedStrings.LookupString(1673066310));
        }
    }

    public IBardLocalPath GetLocalPath()
    { return localPath; }

    /// <summary>
    /// By default no two tasks share a target.
    /// </summary>
    public virtual bool IsSameTarget(FileTransferTask other)
    { return false; }

    /// <summary>
    /// Default hooks: CanContinue is true, so ShouldAbort is false and CanComplete is true unless a
    /// subclass overrides them.
    /// </summary>
    public virtual bool CanContinue()
    { return true; }

    public virtual bool ShouldAbort()
    { return !CanContinue(); }

    public virtual bool CanComplete()
    { return CanContinue(); }

    protected virtual void OnCompleted(bool completed)
    { }

    /// <summary>
    /// A disposed task ignores the event. Otherwise CanComplete decides the outcome, and
    /// OnCompleted is told that decision first. If true, the task is completed and disposed, then
    /// unsubscribes; if false, it unbinds, which also unsubscribes and rewrites the record.
    /// </summary>
    protected void OnGroupObsoleted(object sender, EventArgs e)
    {
        using (var hndl = TraceSource.CreateTraceContext(this, TraceContextId, EmbeddedStrings.LookupString(1673066415), null))
        {
            if (GetState() == RecoveryState.Disposed) return;

            bool completed = CanComplete();
            OnCompleted(completed);
            if (completed)
            {
                hndl.TraceInformation(EmbeddedStrings.LookupString(1673066420));
                UpdateState(RecoveryState.Completed);
                // transferGroup is still set here, because Dispose does not clear it.
                transferGroup.GroupObsoleted -= OnGroupObsoleted;
            }
            else
            {
                hndl.TraceInformation(EmbeddedStrings.LookupString(1673066491));
                Unbind();
            }
        }
    }

    /// <summary>
    /// The base ignores the tree; the upload task assigns FsTree directly in its constructor
    /// instead.
    /// </summary>
    public virtual void SetFsTree(IQuickFSTree tree)
    { }
}
