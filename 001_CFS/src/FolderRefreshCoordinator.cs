/*
 * Routes folder refresh requests to an ElementLoader per CacheManager, each one started in the
 * constructor. myDirectoriesByIndexes maps a folder's id to the loader holding its
 * RefreshOperation, so a repeated request for a queued folder joins that operation instead of
 * creating another. RefreshFolder first checks the folder's expiry against the manager's timeout
 * and answers at once when it is still fresh. Otherwise it allocates a new operation or attaches
 * to the existing one, depending on that operation's state. Callers subscribe to FolderRefreshed
 * through a thread-safe event wrapper.
 */
using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using CFS.Nodes;

sealed class FolderRefreshCoordinator
{
    private readonly FileSystemContext myContext;
    private readonly Dictionary<CacheManager, ElementLoader> myDirectories;
    /// <summary>
    /// Keyed by the last element of an operation's path, which RefreshFolder matches against a
    /// node's InternalId. The same instance is handed to every loader and is the lock for index
    /// changes in RefreshFolder and RemoveEntriesById.
    /// </summary>
    private readonly Dictionary<ulong, ElementLoader> myDirectoriesByIndexes;
    private Utils.ThreadSafeEventWrapper<FolderRefreshedEventArgs> myEvent = new Utils.ThreadSafeEventWrapper<FolderRefreshedEventArgs>();

    #region Constructors

    public FolderRefreshCoordinator(FileSystemContext context, IEnumerable<CacheManager> cacheManagers)
    {
        if (context == null)
            throw new ArgumentNullException(StringDecoder.DecodeString(1567223343));
        if (cacheManagers == null)
            throw new ArgumentNullException(StringDecoder.DecodeString(1567223355));
        myContext = context;
        myDirectories = new Dictionary<CacheManager, ElementLoader>();
        myDirectoriesByIndexes = new Dictionary<ulong, ElementLoader>();
        foreach (CacheManager ed in cacheManagers)
        {
            // Every loader shares the same index dictionary and is started immediately, so loaders
            // run from construction on.
            myDirectories[ed] = new ElementLoader(ed, myDirectoriesByIndexes);
            myDirectories[ed].Start();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Removes the index entry of each operation any loader reports under the given id, so later
    /// requests for those folders allocate new operations.
    /// </summary>
    public void RemoveEntriesById(ulong id)
    {
        lock (myDirectoriesByIndexes)
        {
            foreach (ElementLoader rd in myDirectories.Values)
            {
                foreach (RefreshOperation operation in rd.GetChildrenOf(id))
                {
                    myDirectoriesByIndexes.Remove(operation.GetPath().Last);
                }
            }
        }
    }

    public void AddFolderRefreshedHandler(System.EventHandler<FolderRefreshedEventArgs> handler)
    {
        myEvent.AddHandler(handler);
    }

    public void RemoveFolderRefreshedHandler(System.EventHandler<FolderRefreshedEventArgs> handler)
    {
        myEvent.RemoveHandler(handler);
    }

    protected void OnFolderRefreshed(FolderRefreshedEventArgs args)
    {
        myEvent.Raise(this, args);
    }

    /// <summary>
    /// Marks the folder NotObsolete under its structure lock before queuing; for a CachedDirectory
    /// this also resets it to a full listing on its next load.
    /// </summary>
    private void AllocateRefreshRequest(CachedDirectoryNode directory, CacheManager ed, IRefreshRequestResult result)
    {
        lock (directory.GetStructureLock())
        {
            directory.SetCachingStatus(CachingStatus.NotObsolete);
        }
        RefreshOperation rdr = new RefreshOperation(directory, result);
        AllocateProcess(rdr, ed, result);
    }

    private void AllocateProcess(RefreshOperation rdr, CacheManager ed, IRefreshRequestResult result)
    {
        if (rdr == null) throw new ArgumentNullException(StringDecoder.DecodeString(1567223488));
        if (result == null) throw new ArgumentNullException(StringDecoder.DecodeString(1567222291));

        // The index entry is written before the enqueue, so the mapping already exists when the
        // loader can pick up the operation.
        myDirectoriesByIndexes[rdr.GetPath().Last] = myDirectories[ed];
        rdr.AddResult(result);
        myDirectories[ed].Enqueue(rdr);
    }

    /// <summary>
    /// Fetches an operation by path from one manager's loader, drops its index entry and
    /// re-registers it on another manager's loader through AllocateProcess. If no operation is
    /// found, it throws.
    /// </summary>
    private void HandleSuccessfulAllocation(CacheManager ed, CacheManager refreshed, InternalPath refreshedPath, IRefreshRequestResult result)
    {
        RefreshOperation refreshing = myDirectories[ed].GetByPath(refreshedPath);
        if (refreshing == null)
            throw new Exception(StringDecoder.DecodeString(1567223516));
        myDirectoriesByIndexes.Remove(refreshedPath.Last);
        AllocateProcess(refreshing, refreshed, result);
    }

    public void RefreshFolder(CachedDirectoryNode root, CacheManager refreshed, IRefreshRequestResult refreshRequestResult)
    {
        // Unknown managers are rejected before any state changes.
        if (!myDirectories.ContainsKey(refreshed))
            throw new UnknownInternalPriorityException(refreshed);
        // Fresh folders are not queued: the node is set Valid, the result is flagged as ignored
        // and its Refreshed signal is set at once.
        if (!root.IsExpired(refreshed.GetTimeout()))
        {
            root.SetCachingStatus(CachingStatus.Valid);
            refreshRequestResult.WasIgnored = true;
            refreshRequestResult.Refreshed.Set();
        }
        else
        {
            // The index lock makes the check and the allocation one step, so two concurrent
            // requests for one folder cannot both create operations.
            lock (myDirectoriesByIndexes)
            {
                ElementLoader rr = null;
                if (!myDirectoriesByIndexes.ContainsKey(root.InternalId))
                {
                    AllocateRefreshRequest(root, refreshed, refreshRequestResult);
                }
                else
                {
                    rr = myDirectoriesByIndexes[root.InternalId];
                    try
                    {
                        // The loader's locks are held while the operation's state is read and the
                        // request is attached or answered.
                        rr.EnterLocks();
                        RefreshOperation work = rr.GetById(root.InternalId);
                        switch (work.GetState())
                        {
                            // In the Obsolete and Valid states the request is added to the
                            // operation's results instead of starting new work.
                            case RefreshOutcome.Obsolete:
                                work.AddResult(refreshRequestResult);
                                break;
                            case RefreshOutcome.Valid:
                                work.AddResult(refreshRequestResult);
                                break;
                            // A failed operation hands its stored error to the new request, which
                            // is signalled immediately.
                            case RefreshOutcome.Exception:
                                refreshRequestResult.ExceptionRaised = work.GetError();
                                refreshRequestResult.Refreshed.Set();
                                break;
                            default:
                                throw new Exception(StringDecoder.DecodeString(1567223545));
                        }
                    }
                    finally
                    {
                        if (rr != null)
                            rr.ExitLocks();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops each loader in turn.
    /// </summary>
    public void MarkAllObsolete()
    {
        foreach (ElementLoader rd in myDirectories.Values)
        {
            rd.Stop();
        }
    }

    #endregion
}
