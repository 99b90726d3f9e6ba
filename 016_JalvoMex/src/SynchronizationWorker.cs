/*
 * Runs background synchronization for the jobs in a SyncJobTree, turning sync requests into
 * walkers that are reported to the job found for each path. OnSyncNow matches a requested path
 * against every job whose path equals or contains it. SyncPath then resolves the closest job
 * through the shared PathCache, opens a source connection with the root's stored credentials if it
 * has any, and searches a one-way or two-way local tree. One-way runs then retry the elements the
 * database lists as failed. Rotation values 0 and 1 queue a full synchronization walker for every
 * root through the event sink.
 */
using System;
using Utils;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.WorkingCopies;


/// <summary>
/// Background synchronization worker
/// </summary>
internal sealed class SynchronizationWorker : SyncJobTree
{
    /// <summary>
    /// Fixed per instance and passed to each trace context this worker creates.
    /// </summary>
    private readonly Guid m_GUID = Guid.NewGuid();
    private readonly ChangeConverter m_ChangeConverter;
    /// <summary>
    /// Resolves any path to its closest job entry. SyncPath and SyncFailedElements look up every
    /// job through it rather than through the tree.
    /// </summary>
    private readonly PathCache<SyncJob> m_PathCache;
    private readonly SmartTraceSource m_SelfTrace;
    private readonly JalraNia.FunctionalSubsystems.WorkingCopies.ISourceAccessManager m_SourceAccessManager;
    private readonly JalraNia.FunctionalSubsystems.CredentialsStore.ICredentialsStore m_Credentials;

    public SynchronizationWorker(JalraNia.FunctionalSubsystems.LocalDBManagement.ISynchronizationDatabase database, ExceptionNotifier exceptionNotifier, SyncEventSink eventSink, ChangeConverter changeConverter, PathCache<SyncJob> pathCache, JalraNia.FunctionalSubsystems.WorkingCopies.ISourceAccessManager sourceAccessManager, JalraNia.FunctionalSubsystems.CredentialsStore.ICredentialsStore credentialsStore, ILoggedUserContext userContext)
        : base(database, exceptionNotifier, eventSink)
    {
        m_ChangeConverter = changeConverter;
        m_PathCache = pathCache;
        m_SourceAccessManager = sourceAccessManager;
        m_Credentials = credentialsStore;
        m_SelfTrace = Logger.GetTraceSource(JalvoMex.SynchronizationConstants.SmartTraceName, userContext);
        // The context is disposed as soon as it is started, so it spans only construction.
        using (SmartTraceHandle trace = m_SelfTrace.CreateTraceContext(this, m_GUID, EmbeddedStrings.LookupString(1673067623), null))
        {
            trace.StartContext();
        }
    }

    /// <summary>
    /// Every job is accepted, unlike the disabled worker, which accepts none.
    /// </summary>
    protected override bool AcceptsJob(SyncJob job)
    {
        return true;
    }
    public override void OnRotationChanged(int rotation)
    {
        JalraNia.FunctionalSubsystems.LocalDBManagement.ISynchronizationRoot root = default(JalraNia.FunctionalSubsystems.LocalDBManagement.ISynchronizationRoot);
        // Any other rotation value does nothing. Each root gets its own walker, published with the
        // InteractiveGui context.
        if (rotation == 0 || rotation == 1)
        {
            foreach (JalraNia.FunctionalSubsystems.LocalDBManagement.ISynchronizationRoot element in GetDatabase().GetRootElements())
            {
                root = element;
                GetEventSink().PublishTask(m_ChangeConverter.CreateSynchronizationWalker(root.LocalPath, JalraNia.HighLevelLogic.GUI.GuiProviderContext.InteractiveGui));
            }
        }
    }

    public void OnTransferCompleted(JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferToken token)
    {
    }
    public override void OnSyncNow(RalvoRix.Paths.IBardLocalPath path, JalraNia.HighLevelLogic.BGSynchronizationManagement.SyncNowMode mode, JalraNia.HighLevelLogic.GUI.GuiProviderContext guiContext)
    {
        // The trace context stays open until all jobs are visited, so every SyncPath call below
        // shares it.
        using (SmartTraceHandle trace = m_SelfTrace.CreateTraceContext(this, m_GUID, EmbeddedStrings.LookupString(1673067643), EmbeddedStrings.LookupString(1673067590), path))
        {
            JobAction action = delegate(SyncJob job)
            {
                // SyncPath runs once per matching job, always with the requested path. For jobs at
                // C:\A and C:\A\B and a request for C:\A\B\x, both jobs match, so the path is
                // synced twice, and each run resolves the same closest job.
                if (path == job.LocalPath() || job.LocalPath().IsAncestorOf(path))
                {
                    this.SyncPath(path, trace, guiContext);
                }
            };
            ForEachJob(action);
        }
    }
    /// <summary>
    /// Scans every failed element in the database, not just those under path. Failed folders get a
    /// full walker each. Failed items tied to path are gathered into one quick tree that is
    /// reported to the job for path.
    /// </summary>
    public void SyncFailedElements(RalvoRix.Paths.IBardLocalPath path, SmartTraceHandle trace, JalraNia.HighLevelLogic.GUI.GuiProviderContext guiContext)
    {
        trace.TraceInformation(EmbeddedStrings.LookupString(1673067608), path);
        SyncJob pathJob = m_PathCache.FindClosestEntry(path);
        JalraNia.HighLevelLogic.BGSynchronizationManagement.IQuickFSTree failedTree = new UsnJorunalReader.Exceptions.QuickFSTree();
        foreach (JalraNia.FunctionalSubsystems.LocalDBManagement.ISynchronizedElement element in GetDatabase().GetAllFailedElements())
        {
            SyncJob elementJob = m_PathCache.FindClosestEntry(element.LocalPath);
            // A failed folder is handed a full synchronization walker on its own job even when it
            // lies outside path.
            if (element is JalraNia.FunctionalSubsystems.LocalDBManagement.ISynchronizedFolder)
            {
                elementJob.ReportOutcome(m_ChangeConverter.CreateSynchronizationWalker(element.LocalPath, guiContext));
                trace.TraceInformation(EmbeddedStrings.LookupString(1673067660), path);
            }
            else if (elementJob.LocalPath() == path)
            {
                failedTree.AddRootedPath(element.LocalPath, JalraNia.HighLevelLogic.BGSynchronizationManagement.QuickTreeAction.create_quick_tree_action_exists, null);
            }
            else if (element.LocalPath == path)
            {
                failedTree.AddRootedPath(element.LocalPath, JalraNia.HighLevelLogic.BGSynchronizationManagement.QuickTreeAction.create_quick_tree_action_exists, null);
            }
        }
        // No walker is reported when nothing was collected.
        if (failedTree.HasAtLeast(1))
        {
            pathJob.ReportOutcome(m_ChangeConverter.CreateQuickTreeWalker(path, failedTree, DateTime.Now, guiContext));
        }
    }

    /// <summary>
    /// Resolves the closest job for path and confirms its state before doing any work.
    /// </summary>
    public void SyncPath(RalvoRix.Paths.IBardLocalPath path, SmartTraceHandle trace, JalraNia.HighLevelLogic.GUI.GuiProviderContext guiContext)
    {
        SyncJob job = m_PathCache.FindClosestEntry(path);
        job.ConfirmState(true);
        Credentials credentials = null;
        int? credentialsId = job.SyncRoot().CredentialsId;
        // Credentials are looked up only when the job's root has a CredentialsId. Otherwise the
        // connection is created with null credentials.
        if (credentialsId.HasValue)
        {
            credentials = m_Credentials.TryFindCredentials(job.SyncRoot().CredentialsId.Value);
        }
        // The connection is created before the try, so if CreateConnection throws there is nothing
        // to dispose. The null check in finally covers a null return.
        ISourceConnection connection = m_SourceAccessManager.CreateConnection(path, credentials);
        try
        {
            if (job.SyncType() == JalraNia.HighLevelLogic.BGSynchronizationManagement.SynchronizationType.synchronization_type_1_way)
            {
                JalraNia.HighLevelLogic.BGSynchronizationManagement.IQuickFSTree oneWayTree = GetEventSink().SearchOneWayLocalTree(job, path, null, new LocalQuickFSTree(connection, path, null), connection, guiContext);
                job.ReportOutcome(m_ChangeConverter.CreateQuickTreeWalker(path, oneWayTree, DateTime.Now, guiContext));
                // Failed elements are retried only for one-way jobs, and only after the new tree
                // walker has been reported, while the connection is still open.
                SyncFailedElements(path, trace, guiContext);
            }
            else
            {
                // Every sync type other than one-way takes the two-way search.
                JalraNia.HighLevelLogic.BGSynchronizationManagement.IQuickFSTree tree = GetEventSink().SearchTwoWayLocalTree(job, path, null, new LocalQuickFSTree(connection, path, null), connection, guiContext);
                job.ReportOutcome(m_ChangeConverter.CreateQuickTreeWalker(path, tree, DateTime.Now, guiContext));
            }
        }
        finally
        {
            connection?.Dispose();
        }
    }
}
