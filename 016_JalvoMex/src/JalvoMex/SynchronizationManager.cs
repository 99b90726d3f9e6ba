/*
 * Keeps a set of synchronization roots, each a SyncJob in m_Jobs keyed by local path, and passes
 * them between a chain of synchronizers built on a shared database, transfer tasks manager and
 * crash recovery manager. The constructor wires the converter, event sink, worker and
 * synchronizers together, then links them into a parent chain headed by m_RootJobTree. Start loads
 * roots from the database, marks the manager active and replays crash records that arrived
 * earlier. SynchronizeNow resolves a path to its closest root, picks or creates a transfer group
 * and hands both to SyncNowNewOrTest, which binds and runs that job's tasks while m_Jobs is
 * locked. Stop notifies the chain, stops the sink and makes later crash records queue again.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using RalvoRix.Paths;
using JalraNia.DataElements;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalvoMex.CrashRecovery;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using Utils;
using Utils.Chronic;
using UsnJorunalReader.Exceptions;
using JalvoMex.Configuration;
using JalvoMex.Chronic;

namespace JalvoMex
{
    /// <summary>
    /// Derives from MarshalByRefObject, so callers in another AppDomain reach it through a proxy.
    /// The same instance acts as the background performer and as the manager callers use to add,
    /// remove and sync roots.
    /// </summary>
    public sealed class SynchronizationManager : MarshalByRefObject, IBackgroundSynchronizationPerformer, ISynchronizationManager
    {
        private readonly ISynchronizationDatabase m_Database;
        private readonly ITransferTasksManager m_TasksManager;
        private readonly ITransferTasksFactory m_TasksFactory;
        private readonly IUploadTasksStatistics m_Statistics;
        private readonly ISynchronizationDatabaseHandlesManager m_HandlesManager;
        private readonly ICrashRecoveryManager m_CrashRecoveryManager;
        private readonly SynchronizationProcessRecoveryInfoFactory m_CrashRecoveryFactory;

        private readonly SyncEventSink m_EventSink;
        private readonly ExceptionNotifier m_ExceptionNotifier;

        private readonly ProfileConfiguration m_ProfileConfiguration;
        /// <summary>
        /// Maps a root's local path to its SyncJob. FindClosestEntry resolves any path to the root
        /// that covers it. The same cache is passed to the converter, sink, worker and
        /// PathSynchronizer2, and its lock (GetSyncRoot / InvokeLocked) guards both the dictionary
        /// and the task passes run on a job.
        /// </summary>
        private readonly PathCache<SyncJob> m_Jobs;
        private readonly ChangeConverter m_ChangeConverter;
        private readonly ISourceAccessManager m_SourceManager;
        private readonly ICredentialsStore m_CredentialsStore;
        
        private readonly RemoteActionsStub m_RemoteActionsStub;

        private readonly SmartTraceSource m_SmartTraceSource;
        private readonly IStreamDecoratorProviderFactory m_CryptingDecoratorFactory;

        private readonly SynchronizationWorker m_Worker;
        private readonly PathSynchronizer2 m_PathSynchronizer2;
        private readonly PathSynchronizer m_PathSynchronizer;
        private readonly LocalFileWatcher m_LocalFileWatcher;

        private readonly ILoggedUserContext m_LoggedUserContext;

        private readonly ChronMaster m_ChronMaster;

        /// <summary>
        /// Not readonly because it is created in Start, and only when TwoWayAutoBackup is set. Stop
        /// unregisters it under the same flag.
        /// </summary>
        private SynchronizationChronServant m_ChronServant;

        private readonly SynchronizationConfig m_SynchronizationConfig;

        /// <summary>
        /// False until Start has registered the roots. While it is false, TryRecover queues crash
        /// records in m_CrashRecords instead of dispatching them, because each dispatch needs
        /// m_Jobs to be populated.
        /// </summary>
        private bool m_IsActive;

        public event EventHandler<SynchronizeNowChangedEventArgs> SynchronizeNowStarted;
        public event EventHandler<SynchronizeNowChangedEventArgs> SynchronizeNowEnded;

        private bool IsActive
        {
            get
            {
                return m_IsActive;
            }
            set
            {
                m_IsActive = value;
            }
        }

        /// <summary>
        /// Crash records accepted before Start, with their handles. Start drains and clears this
        /// list under m_CrashRecordsLock.
        /// </summary>
        private readonly List<KeyValuePair<ICrashRecoveryInfo, ICrashRecoveryInfoHandle>> m_CrashRecords =
            new List<KeyValuePair<ICrashRecoveryInfo, ICrashRecoveryInfoHandle>>();

        private readonly object m_CrashRecordsLock = new object();

        /// <summary>
        /// Random per instance. It is passed into every trace context this class opens and shown by
        /// ToString, so trace lines from different managers can be told apart.
        /// </summary>
        private readonly Guid m_sign = Guid.NewGuid();

        /// <summary>
        /// Head of the synchronizer chain. Every walk over the chain starts here and follows
        /// GetParent until it reaches null.
        /// </summary>
        private readonly SyncJobTree m_RootJobTree = new DisabledSynchronizationWorker();

        public SynchronizationManager(ISourceAccessManager sourceManager, 
            ICredentialsStore credentialsStore,
            ISynchronizationDatabase synchronizationDatabase,
            ITransferTasksManager tasksManager, ITransferTasksFactory tasksFactory, IUploadTasksStatistics statistics,
            ISynchronizationDatabaseHandlesManager synchronizationHandlesManager,
            IGuiDispatcher guiProvider,
            ICrashRecoveryManager crashRecoveryManager,
            SynchronizationProcessRecoveryInfoFactory crashRecoveryFactory,
            ChronMaster chronMaster,
            ProfileConfiguration profileConfiguration,
            RemoteActionsStub remoteActionsStub, ILoggedUserContext loggedUserContext,
            IStreamDecoratorProviderFactory cryptingDecorator)
        {
            m_LoggedUserContext = loggedUserContext;
            m_CredentialsStore = credentialsStore;
            m_Database = synchronizationDatabase;
            m_TasksManager = tasksManager;
            m_TasksFactory = tasksFactory;
            m_Statistics = statistics;
            m_HandlesManager = synchronizationHandlesManager;
            m_CrashRecoveryManager = crashRecoveryManager;
            m_CrashRecoveryFactory = crashRecoveryFactory;
            m_ProfileConfiguration = profileConfiguration;
            m_Jobs = new PathCache<SyncJob>();
            m_SourceManager = sourceManager;
            m_ChronMaster = chronMaster;
            m_RemoteActionsStub = remoteActionsStub;
            m_CryptingDecoratorFactory = cryptingDecorator;

            // Trace source used for every trace context and exception trace in this class, scoped
            // to the logged user.
            m_SmartTraceSource = Logger.GetTraceSource(SynchronizationConstants.SmartTraceName, m_LoggedUserContext);
            m_ExceptionNotifier = new EventDispatcher(m_LoggedUserContext);

            // The configuration file is the assembly's own path plus ".config". For example,
            // C:\app\JalvoMex.dll is read from C:\app\JalvoMex.dll.config.
            System.Configuration.ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap
                { ExeConfigFilename = GetType().Assembly.Location + ".config" };
            System.Configuration.Configuration configuration =
                System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

            // When the section is missing, a default SynchronizationConfig is used, so
            // TwoWayAutoBackup in Start and Stop takes its default value.
            m_SynchronizationConfig = (SynchronizationConfig)configuration.GetSection("SynchronizationConfiguration")
                                      ?? new SynchronizationConfig();

            // Operations that no other handler takes end up in DefinBgpContent, which only traces
            // them.
            m_ExceptionNotifier.FallbackHandler += DefinBgpContent;

            // The sink needs the converter, so the converter is built first and receives the sink
            // afterwards through SetSyncSettings.
            m_ChangeConverter = new ChangeConverter(m_CrashRecoveryFactory, m_CrashRecoveryManager, m_EventSink,
                m_Statistics, m_Database, m_Jobs, m_LoggedUserContext);
            m_EventSink = new SyncEventSink(m_Database, m_TasksManager, m_TasksFactory, m_HandlesManager, m_Jobs,
                m_Statistics, m_ExceptionNotifier, m_ChangeConverter, m_RemoteActionsStub, m_LoggedUserContext,
                m_CryptingDecoratorFactory);
            m_ChangeConverter.SetSyncSettings(m_EventSink);

            // A payload goes to the job of the closest root covering its local path. When no root
            // covers the path, the payload is dropped.
            m_EventSink.PayloadArrived += delegate(object sender, PayloadEventArgs e)
            {
                SyncJob job = m_Jobs.FindClosestEntry(e.GetPayload().GetLocalPath());
                if (job != null)
                    job.ReportOutcome(e.GetPayload());
            };

            m_Worker = new SynchronizationWorker(synchronizationDatabase, m_ExceptionNotifier, m_EventSink,
                m_ChangeConverter, m_Jobs, m_SourceManager, m_CredentialsStore, m_LoggedUserContext);
            // The worker becomes the converter's state holder, which is why the converter must
            // already exist when the worker is built.
            m_ChangeConverter.SetSyncStateHolder(m_Worker);
            m_PathSynchronizer = new PathSynchronizer(synchronizationDatabase, m_ExceptionNotifier, m_EventSink,
                tasksManager, m_ChangeConverter, loggedUserContext);
            m_LocalFileWatcher = new LocalFileWatcher(synchronizationDatabase, m_ExceptionNotifier, m_EventSink, m_ChangeConverter);
            m_PathSynchronizer2 = new PathSynchronizer2(synchronizationDatabase, m_ExceptionNotifier, m_EventSink,
                m_ChangeConverter, m_RemoteActionsStub, m_Jobs, m_SourceManager, m_LoggedUserContext);

            // Must run last, because it links the worker and the synchronizers that were just
            // created.
            SubscribeToAllEvents();
        }

        /// <summary>
        /// Inserts the synchronizer directly after the root in the chain. With the calls in
        /// SubscribeToAllEvents, the chain ends as root → LocalFileWatcher → PathSynchronizer →
        /// worker → PathSynchronizer2.
        /// </summary>
        void AttachSynchronizer(SyncBase synchronizer)
        {
            synchronizer.SetParent(m_RootJobTree.GetParent());
            m_RootJobTree.SetParent(synchronizer);

            // When a synchronizer reports a changed path, a fresh interactive walker is queued on
            // the job of the covering root, if one exists.
            synchronizer.PathChanged += delegate(object sender, LocalPathEventArgs e)
            {
                SyncJob job = m_Jobs.FindClosestEntry(e.LocalPath());
                if (job != null)
                    job.ReportOutcome(m_ChangeConverter.CreateSynchronizationWalker(e.LocalPath(), GuiProviderContext.InteractiveGui));
            };
            synchronizer.JobReleased += SynchronizerOnJobReleased;
            // Claiming moves a job from the worker to the synchronizer that raised the event.
            // RootChangeKind.Moved marks the removal as a transfer rather than a user's removal
            // (Removed).
            synchronizer.JobClaimed += delegate(object sender, ItemEventArgs e)
            {
                SyncBase owner = sender as SyncBase;
                if (owner == null)
                {
                    return;
                }

                owner.AddJob(e.GetItem(), false);
                m_Worker.RemoveJob(e.GetItem().LocalPath(), RootChangeKind.Moved);
            };
        }

        void SubscribeToAllEvents()
        {
            m_RootJobTree.SetParent(m_Worker);
            m_Worker.SetParent(m_PathSynchronizer2);
            AttachSynchronizer(m_PathSynchronizer);
            AttachSynchronizer(m_LocalFileWatcher);
        }

        /// <summary>
        /// Inverse of JobClaimed: a released job goes back to the worker and is removed from the
        /// releasing synchronizer as Moved. Senders that are not SyncBase are ignored.
        /// </summary>
        private void SynchronizerOnJobReleased(object sender, ItemEventArgs e)
        {
            SyncBase synchronizer = sender as SyncBase;
            if (synchronizer == null)
            {
                return;
            }

            m_Worker.AddJob(e.GetItem(), false);
            synchronizer.RemoveJob(e.GetItem().LocalPath(), RootChangeKind.Moved);
        }
        
        /// <summary>
        /// Registers or replaces the job for a root path, then announces it to the chain.
        /// </summary>
        public void AddSynchronizationRoot(IBardLocalPath localPathToElement, bool userNewRoot, SynchronizationType synchronizationType)
        {
            using (SmartTraceHandle handle = m_SmartTraceSource.CreateTraceContext(this, m_sign, EmbeddedStrings.LookupString(1673062603), EmbeddedStrings.LookupString(1673062702), localPathToElement, userNewRoot, synchronizationType))
            {
                var o = m_ChangeConverter.CreateSynchronizationKey(localPathToElement, synchronizationType);

                m_Jobs.InvokeLocked(delegate(Dictionary<IBardLocalPath, SyncJob> dict)
                {
                    // When the path is already registered, the old job is first removed from the
                    // chain as Removed, still under the m_Jobs lock, and then replaced in the
                    // dictionary. This way two jobs for one path never coexist in the chain.
                    if (!dict.ContainsKey(localPathToElement))
                        dict.Add(localPathToElement, o);
                    else
                    {
                        m_RootJobTree.RemoveJob(localPathToElement, RootChangeKind.Removed);
                        dict[localPathToElement] = o;
                    }
                });

                // The job is added to the chain outside the m_Jobs lock. Only a root the user has
                // just added gets an immediate interactive walk; roots loaded at startup wait for
                // later triggers.
                m_RootJobTree.AddJob(o, userNewRoot);
                if (userNewRoot)
                    o.ReportOutcome(m_ChangeConverter.CreateSynchronizationWalker(localPathToElement, GuiProviderContext.InteractiveGui));
            }
        }

        /// <summary>
        /// Drops the job from the dictionary first and then from the chain with Removed. Paths that
        /// are not registered are passed through to the chain as they are.
        /// </summary>
        public void RemoveSynchronizationRoot(IBardLocalPath localPathToElement, bool onlyFromThisObserver = false)
        {
            using (SmartTraceHandle handle = m_SmartTraceSource.CreateTraceContext(this, m_sign, EmbeddedStrings.LookupString(1673062714), EmbeddedStrings.LookupString(1673065719), localPathToElement, onlyFromThisObserver))
            {
                m_Jobs.InvokeLocked(delegate(Dictionary<IBardLocalPath, SyncJob> dict)
                {
                    dict.Remove(localPathToElement);
                });

                m_RootJobTree.RemoveJob(localPathToElement, RootChangeKind.Removed);
            }
        }

        /// <summary>
        /// Runs, under observerBacking.Tag, one pass over the job's tasks whose runtime type is
        /// exactly one of typeList; subclasses do not match. New tasks are bound to the group with
        /// a fresh preparing handle, but only when a group is given. Completed or Disposed tasks
        /// are set aside for disposal. BindedNewlyRecovered tasks get a source connection. Tasks in
        /// any other state are left untouched. A New task with no group falls through every check
        /// and is skipped.
        /// </summary>
        private void AddTasksToTransfer(IBardLocalPath localPath, SyncJob observerBacking,
            ITransferGroup transferGroup, ITransferToken token, Type[] typeList, SmartTraceHandle handle)
        {
            var set = new HashSet<FileTransferTask>();
            var returnSet = new HashSet<FileTransferTask>();
            lock (observerBacking.Tag)
            {
                handle.TraceVerbose("Adding observers to transfer for {0}... observers count: {1}", ((IBardPath)localPath).FullPath, observerBacking.GetNodes().Count);

                foreach (var observer in observerBacking.GetNodes())
                {
                    FileTransferTask realObserver = observer;

                    if (typeList.Contains(realObserver.GetType()) == false)
                    {
                        continue;
                    }

                    if (transferGroup != null && realObserver.GetState() == RecoveryState.New)
                    {
                        handle.TraceVerbose("Creating preparing handle {0} for {1}...", realObserver.GetType().Name, ((IBardPath)localPath).FullPath);
                        realObserver.Bind(transferGroup, transferGroup.CreatePreparingHandle());
                        returnSet.Add(realObserver);
                        continue;
                    }

                    if (realObserver.GetState() == RecoveryState.Completed ||
                        realObserver.GetState() == RecoveryState.Disposed)
                    {
                        handle.TraceVerbose("Seen disposed or completed observer {0} for {1}", realObserver.GetType().Name, ((IBardPath)localPath).FullPath);
                        set.Add(realObserver);
                        continue;
                    }

                    if (realObserver.GetState() == RecoveryState.BindedNewlyRecovered)
                    {
                        Credentials credentials = null;
                        // Credentials are looked up only when the root has a CredentialsId.
                        // Otherwise null is passed to CreateConnection.
                        if (observerBacking.SyncRoot().CredentialsId != null)
                            credentials = m_CredentialsStore.TryFindCredentials(observerBacking.SyncRoot().CredentialsId.Value);

                        // With a group, the group's existing connection is reused. Without one, a
                        // new connection is opened for the path.
                        var connection = transferGroup == null ? m_SourceManager.CreateConnection(localPath, credentials) : transferGroup.SourceConnection;
                        realObserver.GetTransferGroup().SourceConnection = connection;
                        handle.TraceVerbose("Rebinding observer {0} recovered not fully bound to {1}", realObserver.GetType().Name, ((IBardPath)localPath).FullPath);
                        returnSet.Add(realObserver);
                    }
                }
            }
            
            // Tasks run outside the Tag lock but still inside the caller's m_Jobs lock. A task
            // that throws is traced and unbound, and the loop goes on with the rest.
            foreach (var observer in returnSet)
            {
                try
                {
                    if (observer.Run(token) == TransferOutcome.StartedPerforming)
                    {
                        handle.TraceInformation("Observer {0} for {1} started perfotming with transfer group {2}", observer.GetType().Name, ((IBardPath)localPath).FullPath, observer.GetTransferGroup() != null ? observer.GetTransferGroup().TransferGroupId : Guid.Empty);
                        // A task that reports StartedPerforming is added to the same set as
                        // completed ones, so it is disposed and reported to the job below. A task
                        // that cannot start is only traced.
                        set.Add(observer);
                    }
                    else
                    {
                        handle.TraceInformation("Observer {0} for {1} can't start working with transfer group {2}", observer.GetType().Name, ((IBardPath)localPath).FullPath, observer.GetTransferGroup() != null ? observer.GetTransferGroup().TransferGroupId : Guid.Empty);
                    }
                }
                catch (Exception ex)
                {
                    m_SmartTraceSource.TraceException(ex);
                    observer.Unbind();
                }
            }
            // Each collected task is disposed and then passed to NotifyOutcome on the owning job.
            foreach (var observer in set)
            {
                observer.Dispose();
                observerBacking.NotifyOutcome(observer);
            }
        }

        /// <summary>
        /// The steps run in order while m_Jobs is locked. First failed uploads are retried, only with
        /// a group. Then BindingRecoveryProcess tasks run. Then the tree chain is notified, and only
        /// when a group exists. Then a rotation walk runs if one is due. Then the remaining task types run.
        /// Last, the remote sync is queued, again only with a group.
        /// </summary>
        private void SyncNowNewOrTest(IBardLocalPath localPath, ITransferGroup transferGroup, GuiProviderContext guiCtx, SyncNowMode mode)
        {
            using (SmartTraceHandle handle = m_SmartTraceSource.CreateTraceContext(this, m_sign, EmbeddedStrings.LookupString(1673063008), EmbeddedStrings.LookupString(1673065719), localPath, transferGroup == null ? Guid.Empty : transferGroup.TransferGroupId))
            {
                // Declared outside the try so the finally block can release it even when the null
                // check or a later step throws.
                ITransferGroupPreparingHandle handlePreparing = null;
                try
                {
                    // The check sits inside the try, so CheckGroupObsoletion still runs for a
                    // supplied group when the path is null.
                    if (localPath == null)
                        throw new ArgumentNullException(EmbeddedStrings.LookupString(1673067864));

                    using (ITransferToken token = m_TasksManager.GetUploadToken())
                    {
                        if (transferGroup != null)
                        {
                            // The preparing handle is held for the whole pass.
                            // CheckGroupObsoletion in finally runs only after this handle has been
                            // released.
                            transferGroup.OnReportSSNActConfirmed();
                            handlePreparing = transferGroup.CreatePreparingHandle();
                        }

                        lock (m_Jobs.GetSyncRoot())
                        {
                            SyncJob observerBacking = m_Jobs.FindClosestEntry(localPath);
                            // The failed elements' pass is new, and a new pass is bound only to a group.
                            if (transferGroup != null && observerBacking.SyncType() == SynchronizationType.Upload)
                            {
                                m_Worker.SyncFailedElements(localPath, handle, GuiProviderContext.InteractiveGui);
                            }
                            AddTasksToTransfer(localPath, observerBacking, transferGroup, token, new Type[]
                                {
                                    typeof(BindingRecoveryProcess)
                                }, handle);
                            if (transferGroup != null)
                            {
                                // Walks every synchronizer from the root up the parent chain, in
                                // chain order.
                                for (SyncJobTree tree = m_RootJobTree; tree != null; tree = tree.GetParent())
                                {
                                    tree.OnSyncNow(localPath, mode, guiCtx);
                                }
                            }
                            // ShouldRotate makes the job queue a full walker of its own root path,
                            // not of localPath. The next AddTasksToTransfer pass can then pick up
                            // the walker's tasks.
                            if (observerBacking.ShouldRotate())
                            {
                                handle.TraceInformation(EmbeddedStrings.LookupString(1673062991));
                                observerBacking.ReportOutcome(m_ChangeConverter.CreateSynchronizationWalker(observerBacking.LocalPath(), guiCtx));
                            }

                            AddTasksToTransfer(localPath, observerBacking, transferGroup, token,
                                new Type[]
                                {
                                    typeof(LocalSyncProcess),
                                    typeof(UploadTransferTask),
                                    typeof(FileRevisionWalker),
                                    typeof(SynchronizedRootsRecoveryInfo)
                                }, handle);

                            // Runs whether or not a group was given.
                            observerBacking.ConfirmState(true);

                            if (transferGroup != null)
                            {
                                // The remote sync request targets the root's remote path and
                                // reuses the pass's token and group.
                                m_EventSink.EnqueueRemoteSync(new RemoteSyncRequest(observerBacking.SyncRoot().TargetRemotePath, m_Database),
                                    localPath, observerBacking, transferGroup, token);
                            }
                        }
                    }
                }
                finally
                {
                    // The preparing handle exists only when a group was given, so both the release
                    // and the obsoletion check are skipped for the group-less SyncNow mode.
                    if (transferGroup != null)
                    {
                        if (handlePreparing != null)
                            handlePreparing.ReleaseHandle();
                        transferGroup.CheckGroupObsoletion();
                    }
                }
            }
        }

        /// <summary>
        /// Raises SynchronizeNowStarted, runs a pass only when the closest root has pending
        /// changes, then raises SynchronizeNowEnded and flushes the trace. A missing root or one
        /// with no pending changes gets an error trace, but both events are still raised.
        /// </summary>
        public void SynchronizeNow(GuiProviderContext guiCtx, IBardLocalPath localPath, SyncNowMode mode = SyncNowMode.Default)
        {
            using (SmartTraceHandle handle = m_SmartTraceSource.CreateTraceContext(this, m_sign, EmbeddedStrings.LookupString(1673063008), EmbeddedStrings.LookupString(1673065719), localPath, mode))
            {
                m_SmartTraceSource.TraceInformation("SynchronizeNow for {0} {1}", ((IBardPath)localPath).FullPath, mode);
                SynchronizeNowStarted?.Invoke(this, new SynchronizeNowChangedEventArgs());
                var observer = m_Jobs.FindClosestEntry(localPath);
                if (observer != null && observer.HasPendingChanges())
                {
                    Credentials credentials = null;
                    if (observer.SyncRoot().CredentialsId != null)
                        credentials = m_CredentialsStore.TryFindCredentials(observer.SyncRoot().CredentialsId.Value);
                    // The connection is opened for every pending root, but only the two
                    // group-creating branches use it.
                    var connection = m_SourceManager.CreateConnection(localPath, credentials);

                    // SyncNow mode passes no group. In SyncNowNewOrTest this skips the
                    // failed-element retry, the chain notification and the remote sync, and leaves
                    // New tasks unbound.
                    if (mode == SyncNowMode.SyncNow)
                    {
                        SyncNowNewOrTest(localPath, null, guiCtx, mode);
                    }
                    else if (observer.SyncType() != SynchronizationType.Download && observer.SyncRoot().DatabaseID != null)
                    {
                        ITransferGroupPreparingHandle preparingHandle;
                        // For a non-Download root with a DatabaseID, an existing group is reused.
                        // Its preparing handle is released only after the pass, so the group is
                        // held while the pass runs.
                        var transferGroup = m_Statistics.FindFileTransferGroup(observer.SyncRoot().DatabaseID.Value, out preparingHandle);
                        handle.TraceVerbose("Downloading for {0} attempt to reuse transfer group: {1}", ((IBardPath)localPath).FullPath, transferGroup);
                        if (transferGroup == null)
                        {
                            SyncNowNewOrTest(localPath, m_Statistics.CreateFilesTransferGroup(observer.SyncRoot().DatabaseID.Value, connection, guiCtx), guiCtx, mode);
                        }
                        else
                        {
                            SyncNowNewOrTest(localPath, transferGroup, guiCtx, mode);
                            preparingHandle.ReleaseHandle();
                        }
                    }
                    else
                    {
                        handle.TraceVerbose("Downloading  for {0}  attempt to reuse transfer no tried yet (bad)", ((IBardPath)localPath).FullPath);
                        // Roots of Download type, or roots without a DatabaseID, get a generic
                        // transfer group instead of a per-root files group.
                        SyncNowNewOrTest(localPath, m_Statistics.CreateTransferGroup(connection, guiCtx), guiCtx, mode);
                    }
                }
                else
                    handle.TraceEvent(TraceEventType.Error, "Observer not added for {0}", ((IBardPath)localPath).FullPath);
                SynchronizeNowEnded?.Invoke(this, new SynchronizeNowChangedEventArgs());
                m_SmartTraceSource.Flush();
            }
        }

        /// <summary>
        /// The work runs inside the event sink's Dispatch. Roots are enumerated while m_Jobs is
        /// locked, and SynchronizeNow is called for each one.
        /// </summary>
        public void SynchronizeAllNow(GuiProviderContext guiCtx, SynchronizationType taskType,
                                      SyncNowMode mode = SyncNowMode.Default)
        {
            m_SmartTraceSource.TraceInformation("syncall {0} {1}", mode, taskType);

            m_EventSink.Dispatch(delegate
            {
                m_Jobs.InvokeLocked(
                    delegate(Dictionary<IBardLocalPath, SyncJob> dict)
                    {
                        foreach (var rootObserver in dict.Values)
                        {
                            // A root is kept only when all bits of its type are in taskType. With
                            // Upload | Download, as RestartBackupsThread passes, an Upload root
                            // passes because (Upload | Download) & Upload equals Upload.
                            if ((taskType & rootObserver.SyncType()) != rootObserver.SyncType())
                                continue;

                            SynchronizeNow(guiCtx, rootObserver.LocalPath(), mode);
                        }
                    });
            });
        }

        /// <summary>
        /// Queues a recovery walker on the closest job. When no root covers the path, the record is
        /// dropped by removing its handle. Returns true in both cases.
        /// </summary>
        private bool TryRecoverSynchronizationProcess(SynchronizationProcessRecoveryInfo t, ICrashRecoveryInfoHandle handle)
        {
            SyncJob observerByLocalPath = m_Jobs.FindClosestEntry(t.GetLocalPath());
            if (observerByLocalPath != null)
            {
                observerByLocalPath.ReportOutcome(
                    m_ChangeConverter.CreateSynchronizationWalkerFromRecovery(t, handle));
            }
            else
            {
                handle.Remove();
            }
            
            return true;
        }

        /// <summary>
        /// A record with more than one request is split by root. Each tree node's full path is
        /// built under the first request's root. Nodes whose path has no covering job are skipped.
        /// For every distinct covering job, a new changes-tree record is built with the node paths
        /// added as directories. That record is registered and passed back through TryRecover, and
        /// the original handle is removed.
        /// </summary>
        private bool TryRecoverUploadImplicitProcess(SyncElementInfo t, ICrashRecoveryInfoHandle handle)
        {
            if (t.GetRequests().Count > 1)
            {
                var enumerator = t.GetRequests().GetEnumerator();
                enumerator.MoveNext();
                var expectedIRecoveryRoot = ((IBardPath)enumerator.Current.LocalPath.GetRoot()).FullPath;

                Dictionary<IBardLocalPath, SyncElementInfo> toHandleState = new Dictionary<IBardLocalPath, SyncElementInfo>();
                t.GetFsTree().BreadthFirstSearch(quickFSTree =>
                {
                    var temp = IBardLocalPath.Wrap(quickFSTree.GetFullPath(expectedIRecoveryRoot));
                    var found = m_Jobs.FindClosestEntry(temp);
                    if (found == null)
                        return true;
                    if (!toHandleState.ContainsKey(found.LocalPath()))
                        toHandleState.Add(found.LocalPath(),
                            m_CrashRecoveryFactory.CreateChangesTreeRecoveryInfo(found.LocalPath(),
                                Guid.Empty, new QuickFSTree(), t.GetSynchronizationTime(), ((ISynchronizationProcessRecoveryInfo)t).GuiContext));
                    toHandleState[found.LocalPath()].GetFsTree().AddUnrootedPath(quickFSTree.GetFullPath(null), QuickTreeAction.AddDirectory, null);
                    return true;
                });

                foreach (var root in toHandleState.Keys)
                    TryRecover(toHandleState[root],
                        m_CrashRecoveryManager.Register((ICrashRecoveryInfo)toHandleState[root]));

                handle.Remove();
                return true;
            }
            else
            {
                IBardLocalPath observerPath;
                Guid transferGroupId;
                SyncEventSink.ResolveRecoveryTarget(t, out observerPath, out transferGroupId);
                SyncJob observer = m_Jobs.FindClosestEntry(observerPath);
                if (observer == null)
                {
                    handle.Remove();
                    return true;
                }

                observer.ReportOutcome(m_ChangeConverter.CreateQuickTreeWalkerFromRecovery(t, handle));
                return true;
            }
        }

        /// <summary>
        /// Same routing as TryRecoverSynchronizationProcess, but it builds a file-revision walker.
        /// It removes the handle when no job covers the path and returns true either way.
        /// </summary>
        private bool TryRecoverDBBackUpProcess(DirectoryRecoveryInfo t, ICrashRecoveryInfoHandle handle)
        {
            SyncJob observerByLocalPath = m_Jobs.FindClosestEntry(t.GetLocalPath());
            if (observerByLocalPath != null)
            {
                observerByLocalPath.ReportOutcome(
                    m_ChangeConverter.CreateFileRevisionWalkerFromRecovery(t, handle));
            }
            else
            {
                handle.Remove();
            }
            
            return true;
        }

        /// <summary>
        /// The only handler that returns false when no job covers the path. It still removes the
        /// handle first. The walker is given the job's root path as well as the task's own local
        /// and remote paths.
        /// </summary>
        private bool TryRecoverUploadNewContentProcess(IUploadTransferTaskRecoveryInfo t, ICrashRecoveryInfoHandle handle)
        {
            SyncJob observerByLocalPath = m_Jobs.FindClosestEntry(t.LocalPath);
            if (observerByLocalPath == null)
            {
                handle.Remove();
                return false;
            }

            observerByLocalPath.ReportOutcome(
                    m_ChangeConverter.CreateUploadWalker(t.LocalPath,
                            t.RemotePath, t,
                            handle, observerByLocalPath.LocalPath()));

            return true;
        }

        /// <summary>
        /// Decides whether a record is queued while inactive. Upload-task records qualify only when
        /// their action is Upload. Types not listed here are refused.
        /// </summary>
        public bool CanTryRecover(ICrashRecoveryInfo info)
        {
            bool s;
            if (info is DirectoryRecoveryInfo)
                s = true;
            else if (info is SyncElementInfo || info is SynchronizationProcessRecoveryInfo)
                s = true;
            else if (info is IUploadTransferTaskRecoveryInfo)
            {
                IUploadTransferTaskRecoveryInfo uploadRecoveryInfo = (IUploadTransferTaskRecoveryInfo) info;
                s = uploadRecoveryInfo.Action == TransferAction.Upload;
            }
            else
                s = false;

            return s;
        }

        /// <summary>
        /// Before Start, accepted records are queued and true is returned without running any
        /// handler. After Start, the record goes straight to the matching handler, outside
        /// m_CrashRecordsLock. The type checks are tried in this order, so a record matching
        /// several types takes the first handler.
        /// </summary>
        public bool TryRecover(ICrashRecoveryInfo crashRecovery, ICrashRecoveryInfoHandle handle)
        {
            using (SmartTraceHandle handle2 = m_SmartTraceSource.CreateTraceContext(this, m_sign, EmbeddedStrings.LookupString(1673063328), null))
            {
                lock (m_CrashRecordsLock)
                {
                    if (IsActive == false)
                    {
                        if (CanTryRecover(crashRecovery) == false)
                            return false;

                        m_CrashRecords.Add(new KeyValuePair<ICrashRecoveryInfo, ICrashRecoveryInfoHandle>(crashRecovery, handle));
                        return true;
                    }
                }

                if (crashRecovery is DirectoryRecoveryInfo)
                {
                    DirectoryRecoveryInfo t = (DirectoryRecoveryInfo)crashRecovery;
                    return TryRecoverDBBackUpProcess(t, handle);
                }
                if (crashRecovery is IUploadTransferTaskRecoveryInfo)
                {
                    IUploadTransferTaskRecoveryInfo t = (IUploadTransferTaskRecoveryInfo)crashRecovery;
                    return TryRecoverUploadNewContentProcess(t, handle);
                }
                if (crashRecovery is SyncElementInfo)
                {
                    SyncElementInfo t = (SyncElementInfo)crashRecovery;
                    return TryRecoverUploadImplicitProcess(t, handle);
                }
                if (crashRecovery is SynchronizationProcessRecoveryInfo)
                {
                    SynchronizationProcessRecoveryInfo t = (SynchronizationProcessRecoveryInfo)crashRecovery;
                    return TryRecoverSynchronizationProcess(t, handle);
                }
                
                return false;
            }
        }

        /// <summary>
        /// Collects BindedNewlyRecovered tasks from every job and logs one UserCancelledTransfer
        /// entry per distinct group; the HashSet prevents duplicates. It then unbinds those tasks.
        /// The caller must hold the m_Jobs lock, which CancelRecoveredTasks provides through
        /// InvokeLocked.
        /// </summary>
        private static void CancelRecoveredTasksLocked(Dictionary<IBardLocalPath, SyncJob> dict)
        {
            List<FileTransferTask> recoveredTasks = new List<FileTransferTask>();
            HashSet<ITransferGroup> transferGroups = new HashSet<ITransferGroup>();
            foreach (var x in dict.Values)
            {
                foreach (var task in x.GetNodes())
                {
                    if (task.GetState() == RecoveryState.BindedNewlyRecovered)
                    {
                        recoveredTasks.Add(task);
                        if (!transferGroups.Contains(task.GetTransferGroup()))
                            transferGroups.Add(task.GetTransferGroup());
                    }
                }
            }

            foreach (var transferGroup in transferGroups)
            {
                transferGroup.Log.Log(LogEventType.Information, TransferEventIds.UserCancelledTransfer, 0);
            }

            foreach (var task in recoveredTasks)
            {
                task.Unbind();
            }
            recoveredTasks.Clear();
            transferGroups.Clear();
        }

        /// <summary>
        /// Registers every database root without an immediate walk. A TwoWaySync root becomes a
        /// Download job; every other root becomes an Upload job.
        /// </summary>
        private void PopulateObserversCollection()
        {
            var rootElements = m_Database.GetRootElements();

            foreach (var syncRoot in rootElements)
            {
                AddSynchronizationRoot(syncRoot.LocalPath, false, syncRoot.TwoWaySync ? SynchronizationType.Download : SynchronizationType.Upload);
            }

            var allDeferredSynchronizations = m_Database.GetAllDeferredSynchronizations();

            foreach (var deferredSynchronization in allDeferredSynchronizations)
            {
                ISynchronizedElement syncElement;
                // A deferred entry whose remote path has no element data is deleted under a
                // database write lock, so it is not seen again on the next start.
                if (m_Database.TryGetElementData(deferredSynchronization.RemotePath, out syncElement))
                {
                    var observer = m_Jobs.FindClosestEntry(syncElement.LocalPath);
                    // Deferred synchronizations are handled after the roots above are registered.
                    // One is skipped when no root in m_Jobs covers its path at that moment.
                    if (observer == null)
                        continue;
                    observer.ReportOutcome(m_ChangeConverter.CreateSynchronizationWalker(syncElement.LocalPath,
                            GuiProviderContext.InteractiveGui));
                }
                else
                {
                    using (IDatabaseLock synchronizeSelect = ((ILockableDatabase)m_Database).GetDatabaseWriteLock(true))
                    {
                        m_Database.DeleteDeferredSynchronization(deferredSynchronization, synchronizeSelect);
                    }
                }
            }

            // Runs once per profile until the version is 2. For example, version 1 on a system not
            // newer than Windows XP turns ForceVSSByDefault off, version 3 skips that check, and
            // both notify the chain of rotation with the old version before being set to 2.
            if (m_ProfileConfiguration.SynchronizationVersion != 2)
            {
                if (m_ProfileConfiguration.SynchronizationVersion < 2 && !WindowsVersioning.IsSystemHigherThanWindowsXP())
                    m_ProfileConfiguration.ForceVSSByDefault = false;
                m_RootJobTree.NotifyRotation(m_ProfileConfiguration.SynchronizationVersion);

                m_ProfileConfiguration.SynchronizationVersion = 2;
            }
        }
        
        /// <summary>
        /// The order matters. The sink starts before the chain is initialized, roots are populated
        /// before IsActive turns true, and queued crash records are replayed only after that,
        /// because every recovery handler looks up jobs in m_Jobs.
        /// </summary>
        public void Start()
        {
            using (SmartTraceHandle handle = m_SmartTraceSource.CreateTraceContext(this, m_sign, EmbeddedStrings.LookupString(1673063347), null))
            {
                handle.StartContext();
            }
            m_EventSink.Start();
            for (SyncJobTree st = m_RootJobTree; st != null; st = st.GetParent())
            {
                // Only synchronizers whose CanSyncNow is true receive OnInitialized.
                if (st.CanSyncNow())
                    st.OnInitialized();
            }

            PopulateObserversCollection();
            IsActive = true;

            lock (m_CrashRecordsLock)
            {
                // TryRecover runs while this thread already holds m_CrashRecordsLock. Monitor
                // locks are reentrant, and IsActive is already true, so each record is dispatched
                // rather than queued again.
                foreach (KeyValuePair<ICrashRecoveryInfo, ICrashRecoveryInfoHandle> keyValuePair in m_CrashRecords)
                {
                    TryRecover(keyValuePair.Key, keyValuePair.Value);
                }
                m_CrashRecords.Clear();
            }

            // Without AutoRestartBackups, recovered tasks are cancelled under the m_Jobs lock.
            // Otherwise every root is synced again on a thread-pool thread, so Start does not wait
            // for it.
            if (!m_ProfileConfiguration.AutoRestartBackups)
            {
                CancelRecoveredTasks();
            }
            else
            {
                ThreadPool.QueueUserWorkItem(RestartBackupsThread);
            }

            if (m_SynchronizationConfig.TwoWayAutoBackup)
            {
                m_ChronServant = new SynchronizationChronServant(this);
                m_ChronMaster.RegisterServant(m_ChronServant);
            }
        }

        private void CancelRecoveredTasks()
        {
            m_Jobs.InvokeLocked(CancelRecoveredTasksLocked);
        }

        /// <summary>
        /// Unregisters the chron servant, notifies the whole chain with OnStopped and stops the
        /// sink. Setting IsActive to false then makes later crash records queue until the next
        /// Start.
        /// </summary>
        public void Stop()
        {
            using (SmartTraceHandle handle = m_SmartTraceSource.CreateTraceContext(this, m_sign, EmbeddedStrings.LookupString(1673063303), null))
            {
                handle.StopContext();
            }

            if (m_SynchronizationConfig.TwoWayAutoBackup)
                m_ChronMaster.UnregisterServant(m_ChronServant);

            for (SyncJobTree st = m_RootJobTree; st != null; st = st.GetParent())
            {
                st.OnStopped();
            }
            m_EventSink.Stop();
            IsActive = false;
        }

        /// <summary>
        /// Reads the roots from the database, not from m_Jobs, so the result can include roots that
        /// have not yet been registered as jobs.
        /// </summary>
        public ISynchronizationRoot[] GetAllTasks()
        {
            return m_Database.GetRootElements().ToArray();
        }

        /// <summary>
        /// Marks the path as ignored in the covering job's quick tree. Locks are taken in the same
        /// order as in SyncNowNewOrTest, m_Jobs first and then the job's Tag. Paths with no
        /// covering root are ignored.
        /// </summary>
        public void StartIgnoringFile(IBardLocalPath localPath)
        {
            using (SmartTraceHandle handle = m_SmartTraceSource.CreateTraceContext(this, m_sign, EmbeddedStrings.LookupString(1673063320), EmbeddedStrings.LookupString(1673067590), localPath))
            {
                lock (m_Jobs.GetSyncRoot())
                {
                    SyncJob observer = m_Jobs.FindClosestEntry(localPath);
                    if (observer == null)
                        return;

                    lock (observer.Tag)
                    {
                        observer.QuickTree.AddRootedPath(localPath, QuickTreeAction.IgnorePath, null);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the ignore mark by setting the node's action to None rather than removing the
        /// node. Paths not found in the tree are left as they are.
        /// </summary>
        public void StopIgnoringFile(IBardLocalPath localPath)
        {
            using (SmartTraceHandle handle = m_SmartTraceSource.CreateTraceContext(this, m_sign, EmbeddedStrings.LookupString(1673063393), EmbeddedStrings.LookupString(1673067590), localPath))
            {
                lock (m_Jobs.GetSyncRoot())
                {
                    SyncJob observer = m_Jobs.FindClosestEntry(localPath);
                    if (observer == null)
                        return;

                    lock (observer.Tag)
                    {
                        IQuickFSTree val2 = observer.QuickTree.Find(localPath);
                        if (val2 == null)
                            return;
                        val2.QuickAction = QuickTreeAction.None;
                    }
                }
            }
        }

        public override string ToString()
        {
            // Shows this instance's random sign and the statistics object's Id.
            return string.Format("Manager {0}, taskUp {1}", m_sign.ToString(), m_Statistics.Id.ToString());
        }

        /// <summary>
        /// Queues an interactive walker on the covering job first, then calls SynchronizeNow in
        /// default mode, so the walker's tasks can be part of that pass.
        /// </summary>
        public void SynchronizeNowActively(IBardLocalPath localPathToElement)
        {
            m_SmartTraceSource.TraceInformation(EmbeddedStrings.LookupString(1673061426), ((IBardPath)localPathToElement).FullPath);
            var observer = m_Jobs.FindClosestEntry(localPathToElement);
            observer.ReportOutcome(m_ChangeConverter.CreateSynchronizationWalker(localPathToElement,
                GuiProviderContext.InteractiveGui));
            SynchronizeNow(GuiProviderContext.InteractiveGui, localPathToElement);
        }

        /// <summary>
        /// Fallback for operations no other handler took. The operation's label becomes the
        /// message, and for a faulted operation its failure becomes the inner exception before the
        /// exception is traced.
        /// </summary>
        private void DefinBgpContent(OperationBase operation)
        {
            Exception ex1;
            if (operation is FaultedOperationBase)
                ex1 = new Exception(operation.GetLabel(), ((FaultedOperationBase)operation).Failure);
            else
                ex1 = new Exception(operation.GetLabel());
            m_SmartTraceSource.TraceException(ex1);
        }

        /// <summary>
        /// Thread-pool callback from Start; the state argument is unused. SyncNow mode means every
        /// root runs without a transfer group.
        /// </summary>
        private void RestartBackupsThread(object t)
        {
            SynchronizeAllNow(GuiProviderContext.InteractiveGui, SynchronizationType.Upload | SynchronizationType.Download, SyncNowMode.SyncNow);
        }
    }
}
