using System;
using System.Collections.Generic;
using System.IO;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;

/// <summary>
/// Watches the one-way roots on FAT volumes (which have no change journal) with FileSystemWatcher.
/// The changes a watcher reports are collected in one tree per watcher and handed to the jobs under
/// it at the next synchronize-now; a watcher error asks for a whole search of those jobs instead.
/// </summary>
internal sealed class LocalFileWatcher : SyncBase
{
    public const string FATDriveFormat = "FAT";
    public const string FAT32DriveFormat = "FAT32";

    private readonly ChangeConverter m_ChangeConverter;

    /// <summary>
    /// The root path each watcher was created or extended for. The watchers lock is always taken
    /// before the queues lock.
    /// </summary>
    private readonly Dictionary<FileSystemWatcher, IBardLocalPath> m_Watchers = new Dictionary<FileSystemWatcher, IBardLocalPath>();
    private readonly object m_WatchersLock = new object();

    /// <summary>
    /// Swapped out whole by OnSyncNow, so the event handlers never write into a tree being handed
    /// over.
    /// </summary>
    private Dictionary<FileSystemWatcher, IQuickFSTree> m_QueuedChanges = new Dictionary<FileSystemWatcher, IQuickFSTree>();
    private Queue<FileSystemWatcher> m_QueuedErrors = new Queue<FileSystemWatcher>();
    private readonly object m_QueuesLock = new object();

    public LocalFileWatcher(ISynchronizationDatabase database, ExceptionNotifier exceptionNotifier, SyncEventSink eventSink,
        ChangeConverter changeConverter)
        : base(database, exceptionNotifier, eventSink)
    {
        m_ChangeConverter = changeConverter;
    }

    /// <summary>
    /// Returns whether the volume is FAT. Does not work for UNC paths.
    /// </summary>
    public static bool IsVolumeFAT(string slashedRoot)
    {
        foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
        {
            if (driveInfo.RootDirectory.Name == slashedRoot)
                return driveInfo.DriveFormat == FAT32DriveFormat || driveInfo.DriveFormat == FATDriveFormat;
        }

        return false;
    }

    /// <summary>
    /// Two-way roots stay with the worker, whose parent compares them with the server.
    /// </summary>
    protected override bool AcceptsJob(SyncJob job)
    {
        return job.SyncType() == SynchronizationType.Upload && IsVolumeFAT(Path.GetPathRoot(job.LocalPath().FullPath));
    }

    /// <summary>
    /// A new job is searched whole first (changes made while it was not watched are unknown), then
    /// it is covered by an existing watcher, by a watcher moved up to it, or by a new one.
    /// </summary>
    protected override void OnJobAdded(IBardLocalPath path, bool userNewRoot)
    {
        OnPathChanged(path);

        FileSystemWatcher watcherToExtend = null;
        lock (m_WatchersLock)
        {
            foreach (KeyValuePair<FileSystemWatcher, IBardLocalPath> watcher in m_Watchers)
            {
                if (watcher.Value == path || watcher.Value.IsAncestorOf(path) || path.IsAncestorOf(watcher.Value))
                    watcherToExtend = watcher.Key;
            }

            if (watcherToExtend == null)
            {
                AddNewWatcher(path);
            }
            else if (path.IsAncestorOf(m_Watchers[watcherToExtend]))
            {
                // Changes made while the watcher is moved are lost, so its jobs are searched whole.
                IBardLocalPath previous = m_Watchers[watcherToExtend];
                watcherToExtend.EnableRaisingEvents = false;
                watcherToExtend.Path = path.FullPath;
                m_Watchers[watcherToExtend] = path;
                watcherToExtend.EnableRaisingEvents = true;

                ForEachJob(job =>
                {
                    if (job.LocalPath() == previous || previous.IsAncestorOf(job.LocalPath()))
                        OnPathChanged(job.LocalPath());
                });
            }
        }
    }

    /// <summary>
    /// A file root is watched through its folder, since FileSystemWatcher needs a directory.
    /// </summary>
    private void AddNewWatcher(IBardLocalPath path)
    {
        IBardLocalPath pathToObserve = Directory.Exists(path.FullPath) ? path : path.GetParent();
        FileSystemWatcher watcher = new FileSystemWatcher(pathToObserve.FullPath);

        lock (m_QueuesLock)
        {
            m_QueuedChanges.Add(watcher, new UsnJorunalReader.Exceptions.QuickFSTree());
            m_Watchers.Add(watcher, path);
        }

        // A small buffer overflows under bursts of changes; the overflow comes as an Error and is
        // answered by a whole search.
        watcher.InternalBufferSize = 8096;
        watcher.IncludeSubdirectories = true;
        watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size |
                               NotifyFilters.LastWrite | NotifyFilters.CreationTime;

        watcher.Error += (sender, args) =>
        {
            lock (m_QueuesLock)
            {
                m_QueuedErrors.Enqueue((FileSystemWatcher)sender);
            }
        };
        watcher.Changed += (sender, args) => QueueChange((FileSystemWatcher)sender, args.FullPath, QuickTreeAction.ModifiedLocally);
        watcher.Created += (sender, args) => QueueChange((FileSystemWatcher)sender, args.FullPath, QuickTreeAction.ModifiedLocally);
        watcher.Deleted += (sender, args) => QueueChange((FileSystemWatcher)sender, args.FullPath, QuickTreeAction.DeletedLocally);
        watcher.Renamed += (sender, args) =>
        {
            QueueChange((FileSystemWatcher)sender, args.OldFullPath, QuickTreeAction.DeletedLocally);
            QueueChange((FileSystemWatcher)sender, args.FullPath, QuickTreeAction.ModifiedLocally);
        };

        watcher.EnableRaisingEvents = true;
    }

    private void QueueChange(FileSystemWatcher watcher, string fullPath, QuickTreeAction action)
    {
        lock (m_QueuesLock)
        {
            IQuickFSTree changes;
            if (m_QueuedChanges.TryGetValue(watcher, out changes))
                changes.AddRootedPath(IBardLocalPath.Wrap(fullPath), action, null);
        }
    }

    /// <summary>
    /// The watcher of the removed job stops only when no other job lies at or below its path.
    /// </summary>
    protected override void OnJobRemoved(IBardLocalPath path)
    {
        lock (m_WatchersLock)
        {
            lock (m_QueuesLock)
            {
                FileSystemWatcher watcherToRemove = null;
                foreach (KeyValuePair<FileSystemWatcher, IBardLocalPath> watcher in m_Watchers)
                {
                    if (watcher.Value.Equals(path) || watcher.Value.IsAncestorOf(path))
                    {
                        watcherToRemove = watcher.Key;
                        break;
                    }
                }

                if (watcherToRemove == null)
                    return;

                IBardLocalPath watchedPath = m_Watchers[watcherToRemove];
                bool stillNeeded = false;
                ForEachJob(job =>
                {
                    if (job.LocalPath().Equals(watchedPath) || watchedPath.IsAncestorOf(job.LocalPath()))
                        stillNeeded = true;
                });
                if (stillNeeded)
                    return;

                watcherToRemove.EnableRaisingEvents = false;
                watcherToRemove.Dispose();
                m_Watchers.Remove(watcherToRemove);
                m_QueuedChanges.Remove(watcherToRemove);
            }
        }
    }

    /// <summary>
    /// Hands the collected changes over: every job still in the database is searched, the jobs
    /// under a watcher that failed are searched whole, and the jobs under a watcher with changes get
    /// those changes as a tree to synchronize.
    /// </summary>
    public override void OnSyncNow(IBardLocalPath root, SyncNowMode mode, GuiProviderContext context)
    {
        Queue<FileSystemWatcher> errors;
        Dictionary<FileSystemWatcher, IQuickFSTree> changes;
        lock (m_QueuesLock)
        {
            errors = m_QueuedErrors;
            m_QueuedErrors = new Queue<FileSystemWatcher>();
            changes = m_QueuedChanges;
            m_QueuedChanges = new Dictionary<FileSystemWatcher, IQuickFSTree>();
            foreach (FileSystemWatcher watcher in changes.Keys)
                m_QueuedChanges.Add(watcher, new UsnJorunalReader.Exceptions.QuickFSTree());
        }

        ForEachJob(job =>
        {
            if (job.HasPendingChanges())
                OnPathChanged(job.LocalPath());
        });

        foreach (FileSystemWatcher watcher in errors)
        {
            IBardLocalPath watchedPath;
            lock (m_WatchersLock)
            {
                if (!m_Watchers.TryGetValue(watcher, out watchedPath))
                    continue;
            }

            ForEachJob(job =>
            {
                if (job.HasPendingChanges() && (job.LocalPath() == watchedPath || watchedPath.IsAncestorOf(job.LocalPath())))
                    OnPathChanged(job.LocalPath());
            });
        }

        foreach (KeyValuePair<FileSystemWatcher, IQuickFSTree> watcherChanges in changes)
        {
            if (!watcherChanges.Value.HasAtLeast(1))
                continue;

            IBardLocalPath watchedPath;
            lock (m_WatchersLock)
            {
                if (!m_Watchers.TryGetValue(watcherChanges.Key, out watchedPath))
                    continue;
            }

            DateTime synchronizationTime = DateTime.Now;
            ForEachJob(job =>
            {
                if (job.HasPendingChanges() && (job.LocalPath() == watchedPath || watchedPath.IsAncestorOf(job.LocalPath())))
                    job.ReportOutcome(m_ChangeConverter.CreateQuickTreeWalker(job.LocalPath(), watcherChanges.Value, synchronizationTime,
                        GuiProviderContext.InteractiveGui));
            });
        }
    }

    public override void OnStopped()
    {
        lock (m_WatchersLock)
        {
            foreach (FileSystemWatcher watcher in m_Watchers.Keys)
                watcher.EnableRaisingEvents = false;
        }
    }

    public override void OnInitialized()
    {
        lock (m_WatchersLock)
        {
            foreach (FileSystemWatcher watcher in m_Watchers.Keys)
                watcher.EnableRaisingEvents = true;
        }
    }
}
