/*
 * Synchronizer for journal-based jobs. On a sync-now request it compares the folder revisions
 * stored in the local synchronization database with those reported remotely, and builds a tree of
 * Download, Update and Delete actions. OnSyncNow gathers known folder revisions below the
 * requested path and asks remoteActions for current ones. It lists each remote folder that still
 * has a revision, diffs it against the job's element cache and the database, and hands the tree to
 * converter, whose walker is reported to the job. A RemoteException or an unexpected exception
 * ends the run with nothing reported, while a folder that is not found is queued for deletion; the
 * other overrides are fixed answers or no-ops.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JalvoMex;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication.Exceptions;
using UsnJorunalReader.Exceptions;
using Utils;

internal sealed class PathSynchronizer2 : SyncJobTree
{
    private readonly ChangeConverter converter;
    /// <summary>
    /// OnSyncNow takes the entry closest to the requested path from here, and that job supplies the
    /// root mapping, element cache and outcome sink.
    /// </summary>
    private readonly PathCache<SyncJob> jobs;
    private readonly ISourceAccessManager sourceAccessManager;
    private readonly RemoteActionsStub remoteActions;
    private readonly SmartTraceSource traceSource;
    /// <summary>
    /// Passed to every trace context this instance creates.
    /// </summary>
    private readonly Guid instanceId = Guid.NewGuid();

    public PathSynchronizer2(ISynchronizationDatabase database, ExceptionNotifier exceptionNotifier, SyncEventSink eventSink,
        ChangeConverter converter, RemoteActionsStub remoteActions, PathCache<SyncJob> jobs,
        ISourceAccessManager sourceAccessManager, ILoggedUserContext userContext)
        : base(database, exceptionNotifier, eventSink)
    {
        this.converter = converter;
        this.jobs = jobs;
        this.remoteActions = remoteActions;
        this.traceSource = Logger.GetTraceSource(SynchronizationConstants.SmartTraceName, userContext);
        this.sourceAccessManager = sourceAccessManager;

        // The context is started and then disposed at the end of the using block, before the
        // constructor returns.
        using (SmartTraceHandle trace = traceSource.CreateTraceContext(this, instanceId, EmbeddedStrings.LookupString(1673067623), null))
        {
            trace.StartContext();
        }
    }

    protected override bool AcceptsJob(SyncJob job)
    {
        // OnSyncNow checks this same type again on the job it finds by path.
        return job.SyncType() == SynchronizationType.JournalBased;
    }

    protected override RootChangeKind ResolveOutcome(IBardLocalPath localPath, bool force)
    {
        // Both arguments are ignored and None is always returned.
        return RootChangeKind.None;
    }

    /// <summary>
    /// Nothing is checked up front; OnSyncNow itself decides whether any work is done.
    /// </summary>
    public override bool CanSyncNow() => true;

    public override void OnInitialized()
    {
    }

    public override void OnStopped()
    {
    }

    public override void OnSyncNow(IBardLocalPath localPath, SyncNowMode mode, GuiProviderContext guiProviderContext)
    {
        // Only this mode returns with no work; every other mode runs the revision comparison
        // below.
        if (mode == SyncNowMode.Unconditionally)
        {
            return;
        }

        using (SmartTraceHandle trace = traceSource.CreateTraceContext(this, instanceId, EmbeddedStrings.LookupString(1673067643),
            "Синхронизация всех данных для пути {0} с обратной связью по Репозитарию...", localPath))
        {
            SyncJob job = jobs.FindClosestEntry(localPath);
            ISourceConnection sourceConnection = this.sourceAccessManager.CreateConnection(localPath);

            // Because || stops at the first true operand, ConfirmState(true) is called only when
            // changes are pending. Either failure is logged as an error and nothing is built.
            if (!job.HasPendingChanges() || !job.ConfirmState(true))
            {
                trace.TraceEvent(TraceEventType.Error, "Не удалось осуществить блокировку области.");
                return;
            }

            if (job.SyncType() != SynchronizationType.JournalBased)
            {
                return;
            }

            QuickFSTree sourceTree = new QuickFSTree();
            // The remote-side counterpart of localPath, built from the job's root paths, limits
            // the database query to elements below it.
            IBardVisualRemotePath currentPath = PathUtils.TransformDescendants(job.SyncRoot().TargetRemotePath, job.LocalPath(), localPath);
            ICollection<ISynchronizedElement> elements = GetDatabase().GetAllElementBelow(currentPath);
            // knownRevisions is what the remote query receives, and folderPaths maps each folder
            // id back to its local path for the answers. Both are filled with Add, so a repeated
            // folder id throws ArgumentException.
            IDictionary<long, IFileRevision> knownRevisions = new Dictionary<long, IFileRevision>();
            Dictionary<int, IBardLocalPath> folderPaths = new Dictionary<int, IBardLocalPath>();

            traceSource.TraceVerbose(EmbeddedStrings.LookupString(1673061443));
            foreach (ISynchronizedElement element in elements)
            {
                ISynchronizedFolder folder = element as ISynchronizedFolder;
                // Only folders with a database id take part; files and folders without an id are
                // reached only through a listed parent folder.
                if (folder != null && ((IRemoteFolder)folder).DatabaseId.HasValue)
                {
                    knownRevisions.Add(((IRemoteFolder)folder).DatabaseId.Value,
                        new FileRevision(((IRemoteFolder)folder).DatabaseId, (int)((IRemoteElement)folder).Revision));
                    folderPaths.Add((int)((IRemoteFolder)folder).DatabaseId.Value, ((ISynchronizedElement)folder).LocalPath);
                    trace.TraceVerbose(EmbeddedStrings.LookupString(1673061559), element.LocalPath,
                        ((IRemoteFolder)folder).DatabaseId.Value, ((IRemoteElement)folder).Revision);
                }
            }

            trace.TraceVerbose(EmbeddedStrings.LookupString(1673061610));

            IDictionary<long, FileRevision> actualRevisions;
            try
            {
                trace.TraceVerbose(EmbeddedStrings.LookupString(1673061599));
                // The remote answer decides which folders are inspected; a RemoteException here
                // ends the run before any action is queued.
                actualRevisions = remoteActions.ToRevisionDictionary(knownRevisions);
            }
            catch (RemoteException)
            {
                trace.TraceEvent(TraceEventType.Error, EmbeddedStrings.LookupString(1673061645));
                return;
            }

            foreach (FileRevision revision in actualRevisions.Values)
            {
                trace.TraceVerbose(EmbeddedStrings.LookupString(1673061739), revision.FileId.Value,
                    revision.Revision.HasValue ? revision.Revision.Value : -1);

                // A folder returned without a revision is queued for deletion and is not listed.
                // Its id must have been sent in knownRevisions, or the folderPaths lookup throws
                // KeyNotFoundException.
                if (!revision.Revision.HasValue)
                {
                    sourceTree.AddRootedPath(folderPaths[(int)revision.FileId.Value], QuickTreeAction.Delete, null);
                    continue;
                }

                IBardLocalPath folderPath = folderPaths[(int)revision.FileId.Value];
                IBardVisualRemotePath remotePath = PathUtils.TransformDescendants(job.SyncRoot().TargetRemotePath, job.LocalPath(), folderPath);
                // The folder itself is queued for update before its contents are compared.
                sourceTree.AddRootedPath(folderPath, QuickTreeAction.Update, null);

                try
                {
                    // The handle is disposed once the listing is done; contents are fetched with
                    // high refresh priority.
                    using (IFileSystemHandle handle = remoteActions.GetFileSystemHandle(remotePath))
                    {
                        IDirectory contents = handle.GetContents(RefreshPriority.High);

                        foreach (IFile remoteFile in contents.Files)
                        {
                            IBardLocalPath filePath = folderPath.Combine(((IFileSystemElement)remoteFile).Name);
                            // Damaged remote files are neither downloaded nor updated. They still
                            // count as present in the delete check below, so their local entries
                            // are not deleted.
                            if (remoteFile.IsDamaged)
                            {
                                continue;
                            }

                            ISynchronizedElement cachedFile;
                            // A file absent from the job's element cache is queued for download.
                            if (!job.ElementsCache.TryGetElementData(filePath, out cachedFile))
                            {
                                sourceTree.AddRootedPath(filePath, QuickTreeAction.Download, null);
                                traceSource.TraceVerbose(EmbeddedStrings.LookupString(1673061723), filePath);
                            }
                            else if (((IRemoteElement)cachedFile).Revision != ((IFileSystemElement)remoteFile).Revision &&
                                     sourceConnection.GetStatus(filePath) == LocalElementStatus.Normal)
                            {
                                // Example: a cached revision of 5, a remote revision of 7 and a
                                // local status of Normal give Update. The same revisions with any
                                // other local status queue nothing for that file.
                                sourceTree.AddRootedPath(filePath, QuickTreeAction.Update, null);
                                traceSource.TraceVerbose(EmbeddedStrings.LookupString(1673061818), filePath);
                            }
                        }

                        foreach (IDirectory remoteFolder in contents.Subdirectories)
                        {
                            IBardLocalPath subfolderPath = folderPath.Combine(((IFileSystemElement)remoteFolder).Name);
                            ISynchronizedElement cachedFolder;
                            // Only subfolders missing from the cache are queued; known subfolders
                            // get no action from this listing.
                            if (!job.ElementsCache.TryGetElementData(subfolderPath, out cachedFolder))
                            {
                                sourceTree.AddRootedPath(subfolderPath, QuickTreeAction.Download, null);
                                trace.TraceVerbose(EmbeddedStrings.LookupString(1673065504), subfolderPath);
                            }
                        }

                        foreach (ISynchronizedFile localFile in GetDatabase().GetAllFilesData(folderPath))
                        {
                            IBardLocalPath localFilePath = folderPath.Combine(((IRemoteElement)localFile).Name);
                            // The string != comparison is ordinal and case-sensitive, so a remote
                            // name that differs only in case counts as missing and the local file
                            // is queued for deletion.
                            if (contents.Files.All(file => ((IFileSystemElement)file).Name != ((IRemoteElement)localFile).Name))
                            {
                                sourceTree.AddRootedPath(localFilePath, QuickTreeAction.Delete, null);
                                traceSource.TraceVerbose(EmbeddedStrings.LookupString(1673061780), localFilePath);
                            }
                        }

                        foreach (ISynchronizedFolder localFolder in GetDatabase().GetAllFoldersData(folderPath))
                        {
                            IBardLocalPath localFolderPath = folderPath.Combine(((IRemoteElement)localFolder).Name);
                            // The same name rule applies to folders: a local folder with no
                            // exactly matching remote subdirectory name is queued for deletion.
                            if (contents.Subdirectories.All(directory => ((IFileSystemElement)directory).Name != ((IRemoteElement)localFolder).Name))
                            {
                                sourceTree.AddRootedPath(localFolderPath, QuickTreeAction.Delete, null);
                                trace.TraceVerbose(EmbeddedStrings.LookupString(1673061879), localFolderPath);
                            }
                        }
                    }
                }
                catch (FileSystemElementNotFoundException ex)
                {
                    // When the remote folder is not found, its local path is queued for deletion
                    // on top of the earlier update, and the loop goes on to the next folder.
                    traceSource.TraceException(ex);
                    sourceTree.AddRootedPath(folderPath, QuickTreeAction.Delete, null);
                }
                catch (RemoteException ex)
                {
                    // This drops the whole tree built so far, including actions for folders
                    // already processed, so nothing is reported.
                    traceSource.TraceException(ex);
                    return;
                }
                catch (Exception ex)
                {
                    // This general catch has to follow the specific ones, or the compiler rejects
                    // the later clauses as unreachable.
                    traceSource.TraceException(ex);
                    return;
                }
            }

            // An empty tree produces no walker. Otherwise the walker gets the original localPath,
            // the current local time and the revisions just fetched.
            if (sourceTree.HasAtLeast(1))
            {
                job.ReportOutcome(converter.CreateFileRevisionWalker(localPath, sourceTree, DateTime.Now, actualRevisions, guiProviderContext));
            }
        }
    }
}
