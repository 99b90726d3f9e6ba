using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using JalvoMex;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using Utils;

/// <summary>
/// The executor of the background synchronization. It compares local trees with the
/// synchronization database and turns the differences into change trees (SearchOneWayLocalTree, SearchTwoWayLocalTree), walks change
/// trees and creates the upload, download and delete work for a transfer group
/// (DoLocalDirectoryFullUploading, EnqueueTask, ReuploadFile), and runs work handed to it on its own thread
/// (Dispatch). Tasks it is given to publish (PublishTask) are raised as PayloadArrived, which the manager
/// routes to the job that covers the task's path.
/// </summary>
internal sealed class SyncEventSink
{
    /// <summary>
    /// Whether every change of a tree is already in the synchronization database.
    /// </summary>
    internal enum SyncResult
    {
        Succeeded,
        Failed,
    }

    private readonly ISynchronizationDatabase m_Database;
    private readonly ITransferTasksManager m_TasksManager;
    private readonly ITransferTasksFactory m_TasksFactory;
    private readonly ISynchronizationDatabaseHandlesManager m_HandlesManager;
    private readonly PathCache<SyncJob> m_Jobs;
    private readonly IUploadTasksStatistics m_Statistics;
    private readonly ExceptionNotifier m_ExceptionNotifier;
    private readonly ChangeConverter m_ChangeConverter;
    private readonly RemoteActionsStub m_RemoteActions;
    private readonly ILoggedUserContext m_LoggedUserContext;
    private readonly IStreamDecoratorProviderFactory m_CryptingDecoratorFactory;
    private readonly SmartTraceSource m_TraceSource;

    private readonly object m_QueueLock = new object();
    private readonly List<Action> m_Pending = new List<Action>();
    private BlockingCollection<Action> m_Queue;
    private Thread m_Thread;

    public event EventHandler<PayloadEventArgs> PayloadArrived;

    public SyncEventSink(ISynchronizationDatabase database, ITransferTasksManager tasksManager, ITransferTasksFactory tasksFactory,
        ISynchronizationDatabaseHandlesManager handlesManager, PathCache<SyncJob> jobs, IUploadTasksStatistics statistics,
        ExceptionNotifier exceptionNotifier, ChangeConverter changeConverter, RemoteActionsStub remoteActions,
        ILoggedUserContext loggedUserContext, IStreamDecoratorProviderFactory cryptingDecoratorFactory)
    {
        if (database == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673067561));

        m_Database = database;
        m_TasksManager = tasksManager;
        m_TasksFactory = tasksFactory;
        m_HandlesManager = handlesManager;
        m_Jobs = jobs;
        m_Statistics = statistics;
        m_ExceptionNotifier = exceptionNotifier;
        m_ChangeConverter = changeConverter;
        m_RemoteActions = remoteActions;
        m_LoggedUserContext = loggedUserContext;
        m_CryptingDecoratorFactory = cryptingDecoratorFactory;
        m_TraceSource = Logger.GetTraceSource(SynchronizationConstants.SmartTraceName, loggedUserContext);
    }

    #region Context of the walkers

    /// <summary>
    /// The logged user the synchronization runs for.
    /// </summary>
    public ILoggedUserContext GetLoggedUserContext()
    {
        return m_LoggedUserContext;
    }

    /// <summary>
    /// The trace source of the synchronization.
    /// </summary>
    public SmartTraceSource GetTraceSource()
    {
        return m_TraceSource;
    }

    /// <summary>
    /// The registered jobs by local path.
    /// </summary>
    public PathCache<SyncJob> GetJobs()
    {
        return m_Jobs;
    }

    public PathCache<SyncJob> GetRegistry()
    {
        return m_Jobs;
    }

    /// <summary>
    /// The locks on database elements that walkers and transfers take.
    /// </summary>
    public ISynchronizationDatabaseHandlesManager GetHandlesManager()
    {
        return m_HandlesManager;
    }

    /// <summary>
    /// Creates the tasks the sink hands back to a job.
    /// </summary>
    public ChangeConverter GetTaskProvider()
    {
        return m_ChangeConverter;
    }

    /// <summary>
    /// Publishes a task; the manager puts it into the job that covers its path.
    /// </summary>
    public void PublishTask(FileTransferTask payload)
    {
        EventHandler<PayloadEventArgs> handler = PayloadArrived;
        if (handler != null)
            handler(this, new PayloadEventArgs(payload));
    }

    #endregion

    #region Dispatcher

    /// <summary>
    /// Work dispatched before Start waits and runs once the sink is started.
    /// </summary>
    public void Start()
    {
        lock (m_QueueLock)
        {
            if (m_Thread != null)
                return;

            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            foreach (Action action in m_Pending)
                queue.Add(action);
            m_Pending.Clear();

            m_Queue = queue;
            m_Thread = new Thread(() => RunQueue(queue));
            m_Thread.IsBackground = true;
            m_Thread.Name = SynchronizationConstants.SmartTraceName;
            m_Thread.Start();
        }
    }

    /// <summary>
    /// Work already dispatched is finished before Stop returns.
    /// </summary>
    public void Stop()
    {
        Thread thread;
        lock (m_QueueLock)
        {
            if (m_Thread == null)
                return;

            m_Queue.CompleteAdding();
            thread = m_Thread;
            m_Thread = null;
            m_Queue = null;
        }

        if (thread != Thread.CurrentThread)
            thread.Join();
    }

    public void Dispatch(Action action)
    {
        lock (m_QueueLock)
        {
            if (m_Queue == null)
                m_Pending.Add(action);
            else
                m_Queue.Add(action);
        }
    }

    private void RunQueue(BlockingCollection<Action> queue)
    {
        foreach (Action action in queue.GetConsumingEnumerable())
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                m_TraceSource.TraceException(ex);
            }
        }
    }

    #endregion

    #region Recovery records

    /// <summary>
    /// The local path and transfer group a recovery record of the synchronization belongs to.
    /// </summary>
    public static void ResolveRecoveryTarget(ICrashRecoveryInfo recoveryInfo, out IBardLocalPath localPath, out Guid transferGroupId)
    {
        if (recoveryInfo is LocalSyncInfo)
        {
            localPath = ((LocalSyncInfo)recoveryInfo).GetLocalPath();
            transferGroupId = ((LocalSyncInfo)recoveryInfo).GetTransferGroupGuid();
        }
        else if (recoveryInfo is DirectoryRecoveryInfo)
        {
            localPath = ((DirectoryRecoveryInfo)recoveryInfo).GetLocalPath();
            transferGroupId = ((DirectoryRecoveryInfo)recoveryInfo).GetTransferGroupGuid();
        }
        else if (recoveryInfo is SyncElementInfo)
        {
            // A changes tree is recorded with its requests; the first one names the path and group.
            IEnumerator<ISynchronizationAttemptRequestForRecovery> requests = ((SyncElementInfo)recoveryInfo).GetRequests().GetEnumerator();
            if (!requests.MoveNext())
                throw new ArgumentException(EmbeddedStrings.LookupString(1673066182));
            localPath = requests.Current.LocalPath;
            transferGroupId = requests.Current.TransferGroupGuid;
        }
        else if (recoveryInfo is IUploadTransferTaskRecoveryInfo)
        {
            localPath = ((IUploadTransferTaskRecoveryInfo)recoveryInfo).LocalPath;
            transferGroupId = ((IUploadTransferTaskRecoveryInfo)recoveryInfo).TransferGroup;
        }
        else
            throw new ArgumentException(EmbeddedStrings.LookupString(1673066182));
    }

    #endregion

    #region Comparing local trees with the database

    /// <summary>
    /// True when the local element is what the database holds: a folder is a folder, a file has the
    /// database's modification time (to the second).
    /// </summary>
    public static bool LocalMatchesDatabase(ISynchronizedElement element, IFSInfo info)
    {
        if (element is ISynchronizedFolder)
            return info.Status == LocalElementStatus.LocalDirectory;

        return info.Status == LocalElementStatus.LocalFile &&
               Math.Abs((element.ModificationDate - info.LastWriteTime).TotalSeconds) < 1;
    }

    /// <summary>
    /// Searches a one-way root's local tree below path: new and changed files are marked
    /// ModifiedLocally, files and folders of the database that are gone DeletedLocally.
    /// </summary>
    public IQuickFSTree SearchOneWayLocalTree(SyncJob job, IBardLocalPath path, IBardVisualRemotePath remotePath, IQuickFSTree localTree,
        ISourceConnection connection, GuiProviderContext guiContext)
    {
        return SearchLocalTree(job, path, remotePath, localTree, connection, guiContext, false);
    }

    /// <summary>
    /// The same search for a two-way root, where an element the database expects from the server
    /// (CreatedRemotelly) is not yet a local deletion.
    /// </summary>
    public IQuickFSTree SearchTwoWayLocalTree(SyncJob job, IBardLocalPath path, IBardVisualRemotePath remotePath, IQuickFSTree localTree,
        ISourceConnection connection, GuiProviderContext guiContext)
    {
        return SearchLocalTree(job, path, remotePath, localTree, connection, guiContext, true);
    }

    private IQuickFSTree SearchLocalTree(SyncJob job, IBardLocalPath path, IBardVisualRemotePath remotePath, IQuickFSTree localTree,
        ISourceConnection connection, GuiProviderContext guiContext, bool twoWay)
    {
        IQuickFSTree changes = new UsnJorunalReader.Exceptions.QuickFSTree();
        localTree.VisitNode<bool>(job, path, remotePath, changes, connection, this, guiContext,
            (context, node, localPath, elementRemotePath, info, element, extra, locked) =>
            {
                if (info == null || info.Status == LocalElementStatus.NotExisting)
                    return Continue(false);
                if (IsIgnored(context, localPath, element) || (context.FileFilter != null && !context.FileFilter.Allow(localPath, info)))
                    return Continue(false);

                if (info.Status == LocalElementStatus.LocalDirectory)
                {
                    // A folder the database does not know is created and then searched whole (ApplyChange).
                    if (element == null && node != localTree)
                    {
                        ((IQuickFSTree)extra).AddRootedPath(localPath, QuickTreeAction.ModifiedLocally, null);
                        return Continue(false);
                    }
                    AddLocalDeletions(context, elementRemotePath, connection, (IQuickFSTree)extra, twoWay);
                    return Continue(true);
                }

                if (NeedsUpload(element, info))
                    ((IQuickFSTree)extra).AddRootedPath(localPath, QuickTreeAction.ModifiedLocally, null);
                return Continue(false);
            }, null);
        return changes;
    }

    /// <summary>
    /// Children of a folder in the database whose local element no longer exists.
    /// </summary>
    private void AddLocalDeletions(SyncJobBase job, IBardVisualRemotePath folderRemotePath, ISourceConnection connection,
        IQuickFSTree changes, bool twoWay)
    {
        if (folderRemotePath == null || job.ElementsCache == null)
            return;

        IEnumerable<ISynchronizedElement> children = job.ElementsCache.TryGetChildElements(folderRemotePath);
        if (children == null)
            return;

        foreach (ISynchronizedElement child in children)
        {
            if (child.LastTransferStatus == LastTransferStatus.DeletedLocally || IsIgnored(job, child.LocalPath, child))
                continue;
            if (twoWay && child.LastTransferStatus == LastTransferStatus.CreatedRemotelly)
                continue;
            if (!connection.Exists(child.LocalPath))
                changes.AddRootedPath(child.LocalPath, QuickTreeAction.DeletedLocally, null);
        }
    }

    /// <summary>
    /// A path is left alone when StartIgnoringFile marked it in the job's tree or the database
    /// keeps it as ignored.
    /// </summary>
    private static bool IsIgnored(SyncJobBase job, IBardLocalPath localPath, ISynchronizedElement element)
    {
        if (element != null && element.Status == SynchronizationStatus.Ignored)
            return true;

        IQuickFSTree marked = job.QuickTree.Find(localPath);
        return marked != null && marked.QuickAction == QuickTreeAction.Forbidden;
    }

    /// <summary>
    /// A file is uploaded when the database does not know it, when its last upload did not finish
    /// (the element is still ModifiedLocally or DeletedLocally), or when it changed since.
    /// </summary>
    private static bool NeedsUpload(ISynchronizedElement element, IFSInfo info)
    {
        return element == null || element.LastTransferStatus == LastTransferStatus.ModifiedLocally ||
               element.LastTransferStatus == LastTransferStatus.DeletedLocally || !LocalMatchesDatabase(element, info);
    }

    private static Outcome<bool> Continue(bool intoChildren)
    {
        return new Outcome<bool>(intoChildren ? VisitFlags.ContinueSiblings | VisitFlags.ContinueChildren : VisitFlags.ContinueSiblings);
    }

    #endregion

    #region Turning change trees into transfers

    /// <summary>
    /// Walks a change tree (rooted at the volume root) and creates the work for every marked node:
    /// uploads for local changes, the root's deletion rule for local deletions, a whole search of
    /// folders to search, and, on two-way roots, downloads and local deletions for remote changes.
    /// </summary>
    public void DoLocalDirectoryFullUploading(SyncJob job, IBardLocalPath root, IQuickFSTree tree, ITransferGroup transferGroup,
        ITransferToken token)
    {
        ISourceConnection connection = transferGroup.SourceConnection;
        tree.VisitNode<bool>(job, root, null, null, connection, this, transferGroup.GuiContext,
            (context, node, localPath, remotePath, info, element, extra, locked) =>
                ApplyChange((SyncJob)context, root, node.QuickAction, localPath, remotePath, info, element, locked, connection, transferGroup, token),
            null);
    }

    private Outcome<bool> ApplyChange(SyncJob job, IBardLocalPath root, QuickTreeAction action, IBardLocalPath localPath,
        IBardVisualRemotePath remotePath, IFSInfo info, ISynchronizedElement element, bool locked, ISourceConnection connection,
        ITransferGroup transferGroup, ITransferToken token)
    {
        if (action == QuickTreeAction.None)
            return Continue(true);
        if (action == QuickTreeAction.Forbidden || IsIgnored(job, localPath, element))
            return Continue(false);
        // Another walker or a transfer holds the element: it is taken up by a later pass.
        if (!locked)
            return Continue(false);

        bool exists = info != null && info.Status != LocalElementStatus.NotExisting;
        switch (action)
        {
            case QuickTreeAction.ModifiedLocally:
            case QuickTreeAction.DeletedLocally:
            case QuickTreeAction.SubtreeSuspected:
                if (!exists)
                    ApplyLocalDeletion(job, remotePath, element);
                else if (info.Status == LocalElementStatus.LocalDirectory)
                {
                    // The folder's upload is queued before its files', so it exists on the server first.
                    if (element == null)
                        EnqueueUpload(job, localPath, remotePath, info, transferGroup, token);
                    DoLocalDirectoryFullUploading(job, root,
                        SearchLocalTree(job, localPath, remotePath, new LocalQuickFSTree(connection, localPath, null), connection,
                            transferGroup.GuiContext, job.SyncRoot().TwoWaySync), transferGroup, token);
                }
                else if (job.FileFilter == null || job.FileFilter.Allow(localPath, info))
                {
                    if (NeedsUpload(element, info))
                        EnqueueUpload(job, localPath, remotePath, info, transferGroup, token);
                }
                break;

            case QuickTreeAction.CreatedRemotelly:
            case QuickTreeAction.ModifiedRemotelly:
                // A changed folder only carries its changed children; a file that already holds the
                // server's content (this computer's own upload) only takes the server's revision; a file
                // changed here since it was recorded is left to the local side, whose commit makes the conflict copy.
                if (job.SyncRoot().TwoWaySync && !(exists && (info.Status == LocalElementStatus.LocalDirectory ||
                    info.Status == LocalElementStatus.LocalFile && (RecordServersContent(localPath, remotePath, info) ||
                    element != null && !LocalMatchesDatabase(element, info)))))
                    EnqueueDownload(job, action, localPath, remotePath, transferGroup);
                break;

            case QuickTreeAction.DeletedRemotelly:
                if (job.SyncRoot().TwoWaySync)
                {
                    ApplyRemoteDeletion(localPath, remotePath, info, element, connection);
                    // An element kept here is forgotten, so it goes up again as new (a folder before its files).
                    if (connection.Exists(localPath))
                        return ApplyChange(job, root, QuickTreeAction.ModifiedLocally, localPath, remotePath, info, null, locked, connection,
                            transferGroup, token);
                }
                break;
        }

        return Continue(true);
    }

    /// <summary>
    /// The root's rule for a file deleted here: a two-way root deletes it on the server too (with
    /// the revision the database knows, or the server's while the server holds the content recorded
    /// here, since this computer's upload records no revision) and forgets it; a one-way root keeps
    /// the backup and marks the element DeletedLocally.
    /// </summary>
    private void ApplyLocalDeletion(SyncJob job, IBardVisualRemotePath remotePath, ISynchronizedElement element)
    {
        if (element == null || remotePath == null || element.LastTransferStatus == LastTransferStatus.DeletedLocally)
            return;

        if (job.SyncRoot().TwoWaySync)
        {
            m_RemoteActions.DeleteFile(remotePath, RevisionOf(element, remotePath));
            using (IDatabaseLock databaseLock = ((ILockableDatabase)m_Database).GetDatabaseWriteLock(true))
            {
                m_Database.DeleteElement(remotePath, databaseLock);
            }
        }
        else
        {
            using (IDatabaseLock databaseLock = ((ILockableDatabase)m_Database).GetDatabaseWriteLock(true))
            {
                m_Database.UpdateTransferStatus(remotePath, LastTransferStatus.DeletedLocally, databaseLock);
            }
        }
    }

    /// <summary>
    /// An element deleted on the server goes here too, unless it was changed here since (then it
    /// is forgotten, to go up again as new); a folder's elements each so first, and the folder when
    /// nothing is left in it (else it is forgotten too).
    /// </summary>
    private void ApplyRemoteDeletion(IBardLocalPath localPath, IBardVisualRemotePath remotePath, IFSInfo info,
        ISynchronizedElement element, ISourceConnection connection)
    {
        if (element is ISynchronizedFolder)
        {
            List<ISynchronizedElement> children = new List<ISynchronizedElement>(m_Database.GetAllFilesData(localPath));
            children.AddRange(m_Database.GetAllFoldersData(localPath));
            foreach (ISynchronizedElement child in children)
                if (child.Status != SynchronizationStatus.Ignored)
                    ApplyRemoteDeletion(child.LocalPath, child.RemotePath, connection.GetInfo(child.LocalPath), child, connection);
        }
        if (info != null && info.Status != LocalElementStatus.NotExisting)
        {
            if (info.Status == LocalElementStatus.LocalDirectory ? connection.IsEmpty(localPath) : (element != null && LocalMatchesDatabase(element, info)))
                connection.Delete(localPath);
        }

        if (element != null && remotePath != null)
        {
            using (IDatabaseLock databaseLock = ((ILockableDatabase)m_Database).GetDatabaseWriteLock(true))
            {
                m_Database.DeleteElement(remotePath, databaseLock);
            }
        }
    }

    /// <summary>
    /// The revision a two-way element is changed over: the one the database knows, or the server's while the server
    /// holds the content recorded here (this computer's upload records no revision), read afresh, since the remote
    /// cache may still hold the element as listed while its upload ran (revision 0).
    /// </summary>
    private long RevisionOf(ISynchronizedElement element, IBardVisualRemotePath remotePath)
    {
        ISynchronizedFile file = element as ISynchronizedFile;
        if (file != null && file.HashSum == m_RemoteActions.GetFileHash(remotePath))
            using (IFileSystemHandle handle = m_RemoteActions.GetFileSystemHandle(remotePath))
                return handle.GetElement(RefreshPriority.Immediate).Revision;
        return element.Revision;
    }

    private void EnqueueUpload(SyncJob job, IBardLocalPath localPath, IBardVisualRemotePath remotePath, IFSInfo info,
        ITransferGroup transferGroup, ITransferToken token)
    {
        if (remotePath == null)
            return;

        ISynchronizationRoot root = job.SyncRoot();
        if (root.TwoWaySync && info.Status == LocalElementStatus.LocalFile && RecordServersContent(localPath, remotePath, info))
            return;
        m_TraceSource.TraceVerbose(EmbeddedStrings.LookupString(1673061723), localPath);
        // A resynchronization: it overwrites the stored file without asking and records the file in the database.
        // A two-way file known here is committed over its revision instead: over another computer's edit since, the
        // server keeps this content beside it as a conflict copy.
        ISynchronizedElement element;
        if (root.TwoWaySync && info.Status == LocalElementStatus.LocalFile && m_Database.TryGetElementData(remotePath, out element))
        {
            if (element.Revision == 0)
                m_Database.UpdateRevision(remotePath, RevisionOf(element, remotePath));
            m_TasksManager.AddToQueue(m_TasksFactory.CreateCommitTask(localPath, info, remotePath.GetParent(), remotePath.GetFileName(),
                TransferAction.Resynchronize, AddItemEffect.Copy, new ConstOverwriteDecisionProvider(false, true),
                new RemoteFileDescription(root.Encrypted != 0, root.Compression, false), root.ForceVSS, token, 0, transferGroup));
        }
        else
            m_TasksManager.AddToQueue(m_TasksFactory.CreateUploadTask(localPath, info, remotePath.GetParent(), remotePath.GetFileName(),
                TransferAction.Resynchronize, AddItemEffect.Copy, new ConstOverwriteDecisionProvider(false, true),
                new RemoteFileDescription(root.Encrypted != 0, root.Compression, false), root.ForceVSS, token, 0, transferGroup, info.CreationTime));
    }

    /// <summary>
    /// A file of a two-way root that holds the server's content (brought down by a download, sent up
    /// by this computer, whose upload records no revision, or the same on both computers when a
    /// folder is attached) is recognised by its hash and recorded with the server's revision instead
    /// of being sent back or brought down again.
    /// </summary>
    private bool RecordServersContent(IBardLocalPath localPath, IBardVisualRemotePath remotePath, IFSInfo info)
    {
        string hash;
        try
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream content = File.OpenRead(localPath.FullPath))
                hash = BitConverter.ToString(md5.ComputeHash(content)).Replace("-", string.Empty).ToLowerInvariant();
        }
        catch (IOException)
        {
            // A file another program holds is left to the upload, which waits for it.
            return false;
        }
        if (hash != m_RemoteActions.GetFileHash(remotePath))
            return false;

        long revision;
        using (IFileSystemHandle handle = m_RemoteActions.GetFileSystemHandle(remotePath))
            revision = handle.GetElement().Revision;
        using (IDatabaseLock databaseLock = ((ILockableDatabase)m_Database).GetDatabaseWriteLock(true))
        {
            if (m_Database.FileExistsInDatabase(remotePath))
            {
                m_Database.UpdateModificationDate(remotePath, info.LastWriteTime, databaseLock);
                m_Database.UpdateTransferStatus(remotePath, LastTransferStatus.Synchronized, databaseLock);
            }
            else
                m_Database.AddToSynchronizationAsNonRoot(localPath, remotePath, info.Status, LastTransferStatus.Synchronized, info.LastWriteTime,
                    null, databaseLock);
            m_Database.UpdateRevision(remotePath, revision, databaseLock);
        }
        return true;
    }

    private void EnqueueDownload(SyncJob job, QuickTreeAction action, IBardLocalPath localPath, IBardVisualRemotePath remotePath,
        ITransferGroup transferGroup)
    {
        if (remotePath == null)
            return;

        // The server's version replaces the local element (a locally changed one is uploaded by the local side).
        // A new element comes down as its path's first update too, so the local passes ignore it and its partial files
        // meanwhile (a plain download's partial file was taken for a new local file), and is recorded with the server's
        // revision when it has come.
        IDownloadOverwriteDecisionProvider overwrite = new ConstDownloadOverwriteDecisionProvider(ApproachToLocalFileOnDownload.Overwrite,
            ApproachToLocalFileOnDownload.Overwrite);
        m_TasksManager.AddToQueue(m_TasksFactory.CreateUpdateTask(remotePath, localPath, job.SyncRoot(), transferGroup, overwrite,
            action == QuickTreeAction.CreatedRemotelly ? TransferAction.Download : TransferAction.Update, 0, transferGroup.GuiContext));
    }

    /// <summary>
    /// Uploads one file again (a recovered upload).
    /// </summary>
    public void ReuploadFile(IBardLocalPath localPath, IBardVisualRemotePath remotePath, SyncJob job, ITransferToken token, ITransferGroup transferGroup)
    {
        ISourceConnection connection = transferGroup.SourceConnection;
        if (job == null || connection == null || !connection.Exists(localPath))
            return;

        job.ConfirmState(true);
        EnqueueUpload(job, localPath, remotePath, connection.GetInfo(localPath), transferGroup, token);
    }

    /// <summary>
    /// Synchronizes the listed elements again: files that exist are uploaded, missing ones follow
    /// the root's deletion rule, folders are searched whole.
    /// </summary>
    public void EnqueueTask(IList<ISynchronizedElement> elements, SyncJob job, ITransferToken token, ITransferGroup transferGroup)
    {
        job.ConfirmState(true);
        ISourceConnection connection = transferGroup.SourceConnection;
        foreach (ISynchronizedElement element in elements)
        {
            if (IsIgnored(job, element.LocalPath, element))
                continue;

            if (!connection.Exists(element.LocalPath))
                ApplyLocalDeletion(job, element.RemotePath, element);
            else if (element is ISynchronizedFolder)
                DoLocalDirectoryFullUploading(job, element.LocalPath.GetRoot(),
                    SearchLocalTree(job, element.LocalPath, element.RemotePath, new LocalQuickFSTree(connection, element.LocalPath, null), connection,
                        transferGroup.GuiContext, job.SyncRoot().TwoWaySync), transferGroup, token);
            else
                EnqueueUpload(job, element.LocalPath, element.RemotePath, connection.GetInfo(element.LocalPath), transferGroup, token);
        }
    }

    /// <summary>
    /// Before a folder is walked, its job reads the root and its elements from the database again.
    /// </summary>
    public void UploadRootedPath(IBardLocalPath localPath, ITransferGroup transferGroup)
    {
        SyncJob job = m_Jobs.FindClosestEntry(localPath);
        m_TraceSource.TraceVerbose(EmbeddedStrings.LookupString(1673064463), localPath);
        if (job != null)
            job.ConfirmState(true);
    }

    /// <summary>
    /// The synchronizations the database holds deferred for the root's remote tree: each becomes a
    /// walk of its local path in the job, and the deferred record is dropped. Runs on the sink's
    /// thread.
    /// </summary>
    public void EnqueueRemoteSync(RemoteSyncRequest request, IBardLocalPath localPath, SyncJob job, ITransferGroup transferGroup,
        ITransferToken token)
    {
        GuiProviderContext guiContext = transferGroup.GuiContext;
        Dispatch(delegate
        {
            foreach (DeferredSynchronizationData deferred in request.GetPending())
            {
                ISynchronizedElement element;
                if (m_Database.TryGetElementData(deferred.RemotePath, out element))
                    job.ReportOutcome(m_ChangeConverter.CreateSynchronizationWalker(element.LocalPath, guiContext));

                using (IDatabaseLock databaseLock = ((ILockableDatabase)m_Database).GetDatabaseWriteLock(true))
                {
                    m_Database.DeleteDeferredSynchronization(deferred, databaseLock);
                }
            }
        });
    }

    /// <summary>
    /// Jobs of a standard directory are synchronized on the sink's thread.
    /// </summary>
    public void ScheduleDirectorySynchronization(SyncJob job, IBardLocalPath root, IQuickFSTree tree, ITransferGroup transferGroup,
        ITransferToken token)
    {
        Dispatch(delegate { DoLocalDirectoryFullUploading(job, root, tree, transferGroup, token); });
    }

    /// <summary>
    /// Carries the marked nodes of a newer tree into the tree of the directory's pending
    /// synchronization.
    /// </summary>
    public void ReportDirectoryProgress(IQuickFSTree tree, IQuickFSTree directoryTree)
    {
        if (tree == null || directoryTree == null || ReferenceEquals(tree, directoryTree))
            return;

        tree.BreadthFirstSearch(node =>
        {
            if (node.QuickAction != QuickTreeAction.None)
                directoryTree.AddUnrootedPath(node.GetFullPath(), node.QuickAction, node.Extra);
            return true;
        });
    }

    /// <summary>
    /// Succeeded when the database already holds every change of the tree: changed files are
    /// stored with their current time, deleted ones are gone or marked deleted.
    /// </summary>
    public SyncResult GetLocalSourceTaskResult(SyncJob job, IBardLocalPath root, IQuickFSTree tree, ISourceConnection connection,
        GuiProviderContext guiContext, DateTime synchronizationTime)
    {
        bool complete = true;
        tree.VisitNode<bool>(job, root, null, null, connection, this, guiContext,
            (context, node, localPath, remotePath, info, element, extra, locked) =>
            {
                bool exists = info != null && info.Status != LocalElementStatus.NotExisting;
                if (node.QuickAction == QuickTreeAction.ModifiedLocally && exists && info.Status == LocalElementStatus.LocalFile)
                    complete = !NeedsUpload(element, info);
                else if (node.QuickAction == QuickTreeAction.DeletedLocally && !exists)
                    complete = element == null || element.LastTransferStatus == LastTransferStatus.DeletedLocally;

                return complete ? Continue(true) : new Outcome<bool>(VisitFlags.Abort);
            }, null);
        return complete ? SyncResult.Succeeded : SyncResult.Failed;
    }

    /// <summary>
    /// Stores the server's revisions of folders whose changes were taken over, so the next
    /// comparison starts from them.
    /// </summary>
    public void ConfirmRevisions(IDictionary<long, FileRevision> revisions)
    {
        foreach (FileRevision revision in revisions.Values)
        {
            if (!revision.FileId.HasValue || !revision.Revision.HasValue)
                continue;

            ISynchronizedFolder folder = m_Database.GetFolderData(revision.FileId.Value);
            if (folder != null)
                m_Database.UpdateRevision(folder.RemotePath, revision.Revision.Value);
        }
    }

    #endregion
}
