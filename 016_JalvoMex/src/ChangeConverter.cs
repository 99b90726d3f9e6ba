using System;
using System.Collections.Generic;
using JalvoMex;
using JalvoMex.CrashRecovery;
using JalvoMex.PassiveObservers;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using Utils;

/// <summary>
/// Creates synchronization walkers and synchronization jobs.
/// </summary>
internal sealed class ChangeConverter
{
    private readonly JalvoMex.CrashRecovery.SynchronizationProcessRecoveryInfoFactory m_crashRecoveryInfoFactory;

    /// <summary>
    /// The m_crash recovery manager.
    /// </summary>
    private readonly ICrashRecoveryManager m_crashRecoveryManager;

    /// <summary>
    /// The synchronization settings.
    /// </summary>
    private SyncEventSink m_syncSettings;

    /// <summary>
    /// The synchronization jobs by local path.
    /// </summary>
    private readonly PathCache<SyncJob> m_syncJobs;

    /// <summary>
    /// The m_smart stats.
    /// </summary>
    private readonly IUploadTasksStatistics m_uploadTasksStatisticsProvider;

    /// <summary>
    /// The m_local database.
    /// </summary>
    private readonly ISynchronizationDatabase m_localDatabase;

    /// <summary>
    /// The synchronization state holder.
    /// </summary>
    private SynchronizationWorker m_syncStateHolder;

    /// <summary>
    /// The trace source.
    /// </summary>
    private readonly SmartTraceSource m_traceSource;

    /// <summary>
    /// The user context.
    /// </summary>
    private readonly ILoggedUserContext m_userContext;

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ChangeConverter"/> class.
    /// </summary>
    /// <param name="crashRecoveryInfoFactory">
    /// The crash recovery info factory.
    /// </param>
    /// <param name="crashRecoveryManager">
    /// The crash recovery manager.
    /// </param>
    /// <param name="syncSettings">
    /// The synchronization settings.
    /// </param>
    /// <param name="uploadTasksStatisticsProvider">
    /// The upload tasks statistics provider.
    /// </param>
    /// <param name="localDatabase">
    /// The local database.
    /// </param>
    /// <param name="syncJobs">
    /// The synchronization jobs by local path.
    /// </param>
    /// <param name="userContext">
    /// The user context.
    /// </param>
    public ChangeConverter(
        JalvoMex.CrashRecovery.SynchronizationProcessRecoveryInfoFactory crashRecoveryInfoFactory, 
        ICrashRecoveryManager crashRecoveryManager, 
        SyncEventSink syncSettings, 
        IUploadTasksStatistics uploadTasksStatisticsProvider, 
        ISynchronizationDatabase localDatabase, 
        PathCache<SyncJob> syncJobs,
        ILoggedUserContext userContext)
    {
        this.m_crashRecoveryInfoFactory = crashRecoveryInfoFactory;
        this.m_crashRecoveryManager = crashRecoveryManager;
        // The settings are not readonly because SetSyncSettings may replace them later; only
        // walkers and jobs created after the replacement see the new value.
        this.m_syncSettings = syncSettings;
        this.m_syncJobs = syncJobs;
        this.m_uploadTasksStatisticsProvider = uploadTasksStatisticsProvider;
        this.m_localDatabase = localDatabase;
        this.m_userContext = userContext;

        // The trace source is bound to the user context given here, so every walker created below
        // traces under that user.
        m_traceSource = Logger.GetTraceSource(SynchronizationConstants.SmartTraceName, m_userContext);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Replaces the synchronization settings.
    /// </summary>
    /// <param name="syncSettings">
    /// The synchronization settings.
    /// </param>
    public void SetSyncSettings(SyncEventSink syncSettings)
    { this.m_syncSettings = syncSettings; }

    /// <summary>
    /// Replaces the synchronization state holder.
    /// </summary>
    /// <param name="syncStateHolder">
    /// The synchronization state holder.
    /// </param>
    public void SetSyncStateHolder(SynchronizationWorker syncStateHolder)
    {
        // Until this is called the state holder is null, and walkers created before then receive
        // null.
        m_syncStateHolder = syncStateHolder;
    }

    /// <summary>
    /// Creates the synchronization walker.
    /// </summary>
    /// <param name="localPath">
    /// The local path.
    /// </param>
    /// <param name="guiProviderContext">
    /// The GUI context. 
    /// </param>
    /// <returns>
    /// The <see cref="BindingRecoveryProcess"/>.
    /// </returns>
    public BindingRecoveryProcess CreateSynchronizationWalker(CymeVelLocalPath localPath, GuiProviderContext guiProviderContext)
    {
        // The trace context is disposed as soon as the walker is built; the walker receives it
        // while it is still open and keeps it after this block ends.
        using (var trace = m_traceSource.CreateTraceContext(typeof(BindingRecoveryProcess), Guid.NewGuid(), EmbeddedStrings.LookupString(1673067623)))
        {
            // The current settings and state holder are read at creation time, so later calls to
            // SetSyncSettings or SetSyncStateHolder do not change walkers that already exist.
            var result = new BindingRecoveryProcess(localPath, m_syncSettings, m_crashRecoveryInfoFactory, m_crashRecoveryManager, m_syncJobs, m_syncStateHolder, guiProviderContext, trace);
            return result;
        }
    }

    /// <summary>
    /// Creates the synchronization walker from recovery info.
    /// </summary>
    /// <param name="recoveryInfo">
    /// The recovery info.
    /// </param>
    /// <param name="handle">
    /// The handle.
    /// </param>
    /// <returns>
    /// The <see cref="BindingRecoveryProcess"/>.
    /// </returns>
    public BindingRecoveryProcess CreateSynchronizationWalkerFromRecovery(LocalSyncInfo recoveryInfo, ICrashRecoveryInfoHandle handle)
    {
        // Each walker gets a new Guid, so traces of two walkers over the same path can still be
        // told apart.
        using (var trace = m_traceSource.CreateTraceContext(typeof(BindingRecoveryProcess), Guid.NewGuid(), EmbeddedStrings.LookupString(1673067623)))
        {
            // The GUI context is taken from the recovery info by casting it to
            // ISynchronizationProcessRecoveryInfo; the call throws InvalidCastException if the
            // recovery info does not implement that interface.
            var result = new BindingRecoveryProcess(recoveryInfo, handle, m_syncStateHolder, m_syncSettings, m_crashRecoveryInfoFactory, m_crashRecoveryManager, m_uploadTasksStatisticsProvider, m_syncJobs, ((ISynchronizationProcessRecoveryInfo)recoveryInfo).GuiContext, trace);
            return result;
        }
    }

    /// <summary>
    /// Creates the quick tree walker.
    /// </summary>
    /// <param name="localPath">
    /// The local path.
    /// </param>
    /// <param name="localTree">
    /// The local Tree.
    /// </param>
    /// <param name="since">
    /// The since.
    /// </param>
    /// <param name="guiProviderContext">
    /// The GUI context. 
    /// </param>
    /// <returns>
    /// The <see cref="LocalSyncProcess"/>.
    /// </returns>
    public LocalSyncProcess CreateQuickTreeWalker(CymeVelLocalPath localPath, IQuickFSTree localTree, DateTime since, GuiProviderContext guiProviderContext)
    {
        using (var trace = m_traceSource.CreateTraceContext(typeof(LocalSyncProcess), Guid.NewGuid(), EmbeddedStrings.LookupString(1673067623)))
        {
            // The quick walker is the only one here that also gets the local database; the
            // recovery walkers get the upload statistics provider instead.
            var result = new LocalSyncProcess(localPath, localTree, since, m_syncSettings, this.m_localDatabase, m_crashRecoveryManager, m_crashRecoveryInfoFactory, m_syncJobs, guiProviderContext, trace);
            return result;
        }
    }

    /// <summary>
    /// Creates the quick tree walker from recovery info.
    /// </summary>
    /// <param name="recoveryInfo">
    /// The recovery info.
    /// </param>
    /// <param name="handle">
    /// The handle.
    /// </param>
    /// <returns>
    /// The <see cref="LocalSyncProcess"/>.
    /// </returns>
    public LocalSyncProcess CreateQuickTreeWalkerFromRecovery(SyncElementInfo recoveryInfo, ICrashRecoveryInfoHandle handle)
    {
        using (var trace = m_traceSource.CreateTraceContext(typeof(LocalSyncProcess), Guid.NewGuid(), EmbeddedStrings.LookupString(1673067623)))
        {
            // When walking from recovery info, no GUI context is passed, unlike the non-recovery
            // overload.
            var result = new LocalSyncProcess(
                recoveryInfo, 
                handle, 
                m_syncSettings, 
                m_localDatabase, 
                m_uploadTasksStatisticsProvider, 
                m_crashRecoveryManager, 
                m_crashRecoveryInfoFactory, 
                m_syncJobs, 
                trace);
            return result;
        }
    }

    /// <summary>
    /// Creates the upload walker.
    /// </summary>
    /// <param name="localPath">
    /// The local path.
    /// </param>
    /// <param name="remotePath">
    /// The remote path.
    /// </param>
    /// <param name="recoveryInfo">
    /// The upload recovery info.
    /// </param>
    /// <param name="handle">
    /// The handle.
    /// </param>
    /// <param name="sourcePath">
    /// The source path.
    /// </param>
    /// <returns>
    /// The <see cref="UploadTransferTask"/>.
    /// </returns>
    public UploadTransferTask CreateUploadWalker(
        CymeVelLocalPath localPath, 
        CymeVelVisualRemotePath remotePath,
        IUploadTransferTaskRecoveryInfo recoveryInfo, 
        ICrashRecoveryInfoHandle handle,
        CymeVelLocalPath sourcePath)
    {
        using (var trace = this.m_traceSource.CreateTraceContext(typeof(UploadTransferTask), Guid.NewGuid(), EmbeddedStrings.LookupString(1673067623)))
        {
            // The upload task receives the same job cache as the walkers, so uploads and walks
            // look up jobs for a path in one shared cache.
            var result = new UploadTransferTask(
                localPath, 
                remotePath, 
                recoveryInfo, 
                handle, 
                m_syncJobs, 
                m_crashRecoveryManager, 
                m_crashRecoveryInfoFactory,
                this.m_uploadTasksStatisticsProvider, 
                m_localDatabase, 
                m_syncSettings,
                trace);
            return result;
        }
    }

    /// <summary>
    /// Creates the walker over a list of synchronized elements.
    /// </summary>
    /// <param name="localPath">
    /// The local path.
    /// </param>
    /// <param name="syncElements">
    /// The sync elements.
    /// </param>
    /// <param name="guiProviderContext">
    /// The GUI context. 
    /// </param>
    /// <returns>
    /// The <see cref="SynchronizedRootsRecoveryInfo"/>.
    /// </returns>
    public SynchronizedRootsRecoveryInfo CreateElementListWalker(
        CymeVelLocalPath localPath,
        IList<ISynchronizedElement> syncElements, GuiProviderContext guiProviderContext)
    {
        using (var trace = m_traceSource.CreateTraceContext(typeof(SynchronizedRootsRecoveryInfo), Guid.NewGuid(), EmbeddedStrings.LookupString(1673067623)))
        {
            // Although it is named a walker, the result type is SynchronizedRootsRecoveryInfo,
            // built over the given element list.
            var result = new SynchronizedRootsRecoveryInfo(
                localPath,
                syncElements, 
                m_syncSettings, 
                m_syncJobs, 
                m_crashRecoveryManager, 
                m_crashRecoveryInfoFactory, 
                guiProviderContext,
                    trace);
            return result;
        }
    }

    /// <summary>
    /// Creates the file revision walker.
    /// </summary>
    /// <param name="localPath">
    /// The local path.
    /// </param>
    /// <param name="localTree">
    /// The local tree.
    /// </param>
    /// <param name="since">
    /// The since.
    /// </param>
    /// <param name="recoveredRemoteSnapShot">
    /// The recovered remote snap shot.
    /// </param>
    /// <param name="guiProviderContext">
    /// The GUI context. 
    /// </param>
    /// <returns>
    /// The <see cref="FileRevisionWalker"/>.
    /// </returns>
    public FileRevisionWalker CreateFileRevisionWalker(
        CymeVelLocalPath localPath,
        IQuickFSTree localTree, 
        DateTime since, 
        IDictionary<long, FileRevision> recoveredRemoteSnapShot, GuiProviderContext guiProviderContext)
    {
        using (var trace = m_traceSource.CreateTraceContext(typeof(FileRevisionWalker), Guid.NewGuid(), EmbeddedStrings.LookupString(1673067623)))
        {
            // The recovered remote snapshot is keyed by a long id and passed through unchanged;
            // callers may pass what they restored after a crash.
            var result = new FileRevisionWalker(
                localPath, 
                m_syncSettings, 
                localTree, 
                since, 
                recoveredRemoteSnapShot, 
                m_syncJobs, 
                m_crashRecoveryManager, 
                m_crashRecoveryInfoFactory, 
                guiProviderContext, trace);
            return result;
        }
    }

    /// <summary>
    /// Creates the file revision walker from recovery info.
    /// </summary>
    /// <param name="recoveryInfo">
    /// The recovery info.
    /// </param>
    /// <param name="handle">
    /// The handle.
    /// </param>
    /// <returns>
    /// The <see cref="FileRevisionWalker"/>.
    /// </returns>
    public FileRevisionWalker CreateFileRevisionWalkerFromRecovery(DirectoryRecoveryInfo recoveryInfo, ICrashRecoveryInfoHandle handle)
    {
        using (var trace = m_traceSource.CreateTraceContext(typeof(FileRevisionWalker), Guid.NewGuid(), EmbeddedStrings.LookupString(1673067623)))
        {
            // The cast also applies here: the directory recovery info must implement
            // ISynchronizationProcessRecoveryInfo, or the call throws InvalidCastException.
            var result = new FileRevisionWalker(
                m_syncJobs, 
                recoveryInfo, 
                handle, 
                m_crashRecoveryManager, 
                m_crashRecoveryInfoFactory, 
                m_uploadTasksStatisticsProvider, 
                m_syncSettings, 
                ((ISynchronizationProcessRecoveryInfo)recoveryInfo).GuiContext, trace);
            return result;
        }
    }

    /// <summary>
    /// Creates the synchronization job for the local path.
    /// </summary>
    /// <param name="localPath">
    /// The local path.
    /// </param>
    /// <param name="synchronizationType">
    /// The synchronization type.
    /// </param>
    /// <returns>
    /// The <see cref="SyncJob"/>.
    /// </returns>
    public SyncJob CreateSynchronizationKey(CymeVelLocalPath localPath, SynchronizationType synchronizationType)
    {
        // A new job is built on every call and is not added to the job cache by this method.
        return new SyncJob(m_localDatabase, localPath, synchronizationType, m_syncSettings.GetLoggedUserContext());
    }

    #endregion
}
