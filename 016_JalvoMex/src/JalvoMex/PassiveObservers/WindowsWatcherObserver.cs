/*
 * Watches observed roots on FAT or FAT32 volumes with FileSystemWatcher instances and turns their
 * events into synchronization work. When a root is added, a watcher is created, an existing
 * watcher is widened, or a watcher that already covers the root is reused. The watcher event
 * handlers record changed paths into one QuickFSTree per watcher, and record error senders into a
 * queue, all under _queuesLock. EnqueueRequests swaps those collections out. It turns errors into
 * active-search requests and non-empty trees into changes-tree requests for the roots at or under
 * each watcher's mapped path. Where OnElementRemoved nests locks, it takes _watchersLock, then
 * _queuesLock, then _observedPathsLock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalvoMex.ObserversCommon;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.ErrorHandling;
using JalraNia.HighLevelLogic.GUI;
using UsnJorunalReader.Exceptions;

// ReSharper disable once CheckNamespace [deliberate]

namespace JalvoMex.PassiveObservers
{
    /// <summary>
    /// Observer that watches paths with FileSystemWatcher
    /// </summary>
    internal class WindowsWatcherObserver : PassiveFSObserver
    {
        /// <summary>
        /// Compared by exact, case-sensitive equality with DriveInfo.DriveFormat in IsVolumeFAT.
        /// </summary>
        public const string FATDriveFormat = "FAT";
        public const string FAT32DriveFormat = "FAT32";

        /// <summary>
        /// Creates the changes-tree requests that EnqueueRequests attaches to observed roots.
        /// </summary>
        private readonly SynchronizationObjectFactory _globalFactory;

        /// <summary>
        /// Keyed by the FileSystemWatcher instance itself, because event handlers only receive it
        /// as the sender; the value is the root path the watcher currently serves, not necessarily
        /// its current Path.
        /// </summary>
        private readonly Dictionary<object, IBardLocalPath> _watchers =
            new Dictionary<object, IBardLocalPath>();

        /// <summary>
        /// Guards _watchers. Where it is nested with _queuesLock, it is taken first.
        /// </summary>
        private readonly object _watchersLock = new object();

        /// <summary>
        /// Accumulated paths per watcher, filled by the event handlers. The handlers index it
        /// directly, which throws for a watcher with no entry, so every enabled watcher needs a
        /// tree here.
        /// </summary>
        private Dictionary<object, QuickFSTree> _queuedChanges =
            new Dictionary<object, QuickFSTree>();

        /// <summary>
        /// Senders of Error events; a watcher that errors repeatedly appears once per event.
        /// </summary>
        private Queue<object> _queuedErrors = new Queue<object>();

        /// <summary>
        /// Guards both queues, including the reference swap in EnqueueRequests, since watcher
        /// events are raised on thread-pool threads.
        /// </summary>
        private readonly object _queuesLock = new object();

        public WindowsWatcherObserver(
            ISynchronizationDatabase localDatabase,
            IErrorHandler errorHandler,
            ObserverHelper observerHelper,
            SynchronizationObjectFactory globalFactory)
            : base(localDatabase, errorHandler, observerHelper)
        {
            if (globalFactory == null)
            {
                throw new ArgumentNullException("globalFactory");
            }

            this._globalFactory = globalFactory;
        }

        private void AddNewWatcher(IBardLocalPath localPath)
        {
            // An existing directory is watched itself; anything else is watched through its
            // parent. For example, root C:\data\a.txt gets a watcher on C:\data, while _watchers
            // still maps it to C:\data\a.txt.
            var pathIsDirectory = Directory.Exists(localPath.FullPath);

            IBardLocalPath pathToObserve = pathIsDirectory ?
                localPath : localPath.GetParent();

            FileSystemWatcher watcher = new FileSystemWatcher(pathToObserve.FullPath);

            lock (_watchersLock)
            {
                lock (_queuesLock)
                {
                    // Registered before EnableRaisingEvents, so no event can arrive for a watcher
                    // without a change tree.
                    _queuedChanges.Add(watcher, new QuickFSTree());
                    _watchers.Add(watcher, localPath);
                }
            }

            // Buffer size in bytes; a burst of changes that overflows it raises Error instead of
            // individual events.
            watcher.InternalBufferSize = 8096;
            watcher.IncludeSubdirectories = true;
            // Attribute and security changes are not requested, so they raise no Changed event.
            watcher.NotifyFilter =
                NotifyFilters.FileName | NotifyFilters.DirectoryName |
                NotifyFilters.Size | NotifyFilters.LastWrite |
                NotifyFilters.CreationTime;

            // Only the sender is kept; EnqueueRequests maps it back to a root path and asks for an
            // active search of the roots under it.
            watcher.Error += (sender, args) =>
            {
                lock (_queuesLock)
                {
                    _queuedErrors.Enqueue(sender);
                }
            };

            watcher.Changed += (sender, args) =>
            {
                lock (_queuesLock)
                {
                    _queuedChanges[sender].IncludeRootedPath(args.FullPath);
                }
            };

            watcher.Created += (sender, args) =>
            {
                lock (_queuesLock)
                {
                    _queuedChanges[sender].IncludeRootedPath(args.FullPath);
                }
            };

            watcher.Renamed += (sender, args) =>
            {
                lock (_queuesLock)
                {
                    // Both the old and the new path enter the tree, so roots under either location
                    // pick up the rename.
                    _queuedChanges[sender].IncludeRootedPath(args.OldFullPath);
                    _queuedChanges[sender].IncludeRootedPath(args.FullPath);
                }
            };

            watcher.Deleted += (sender, args) =>
            {
                lock (_queuesLock)
                {
                    _queuedChanges[sender].IncludeRootedPath(args.FullPath);
                }
            };

            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Repoints the watcher mapped to currentPath so it watches newRange instead. The roots at
        /// or under currentPath are reported as failing while the watcher is paused and moved.
        /// Afterwards, observing and an active search are requested for them again, because a
        /// disabled watcher raises no events.
        /// </summary>
        private void ExtendWatcher(IBardLocalPath currentPath, IBardLocalPath newRange)
        {
            List<ObservedRoot> rootsToStop = new List<ObservedRoot>();

            lock (_observedPathsLock)
            {
                foreach (var root in ObservedPaths.Values)
                {
                    if (currentPath.IsAncestorOf(root.LocalPath) || currentPath == root.LocalPath)
                    {
                        rootsToStop.Add(root);
                    }
                }
            }

            this.OnTaskObservingFailed(rootsToStop);


            FileSystemWatcher watcherToUpdate = null;

            lock (_watchersLock)
            {
                // If several watchers map to currentPath, the last one enumerated is used.
                foreach (var watcher in _watchers.Keys)
                {
                    if (_watchers[watcher] == currentPath)
                    {
                        watcherToUpdate = (FileSystemWatcher) watcher;
                    }
                }
            }

            // Events are off while Path changes; the map is updated before they resume, so
            // EnqueueRequests then resolves this watcher to newRange.
            watcherToUpdate.EnableRaisingEvents = false;
            watcherToUpdate.Path = newRange.FullPath;
            lock (_watchersLock)
            {
                _watchers[watcherToUpdate] = newRange;
            }
            watcherToUpdate.EnableRaisingEvents = true;


            // Only the roots collected under the old range are re-requested.
            OnTaskObservingRequest(rootsToStop);
            this.OnActiveSearchRequest(rootsToStop);

        }

        /// <summary>
        /// Finds the first watcher whose mapped path equals or contains the removed path. It drops
        /// that watcher only when no remaining observed root lies at or under the mapped path. All
        /// three locks are held together for the check and the removal.
        /// </summary>
        protected override void OnElementRemoved(IBardLocalPath localPathToElement)
        {
            object fsWatcherToRemove;
            IBardLocalPath boundedObservedPath;

            lock (_watchersLock)
            {
                lock (_queuesLock)
                {
                    fsWatcherToRemove = null;
                    boundedObservedPath = null;

                    foreach (var watcher in _watchers.Keys)
                    {
                        if (_watchers[watcher].Equals(localPathToElement) ||
                            _watchers[watcher].IsAncestorOf(localPathToElement))
                        {
                            fsWatcherToRemove = watcher;
                            boundedObservedPath = _watchers[fsWatcherToRemove];
                            break;
                        }
                    }

                    // No watcher covers the removed path.
                    if (fsWatcherToRemove == null)
                    {
                        return;
                    }

                    lock (_observedPathsLock)
                    {
                        foreach (var observedRoot in ObservedPaths.Values)
                        {
                            if (observedRoot.LocalPath.Equals(boundedObservedPath) ||
                                boundedObservedPath.IsAncestorOf(observedRoot.LocalPath))
                            {
                                // Another root still depends on this watcher, so it stays.
                                return;
                            }
                        }
                    }

                    FileSystemWatcher watcher2Remove = (FileSystemWatcher) fsWatcherToRemove;
                    // Pending changes for this watcher are discarded together with its tree.
                    watcher2Remove.EnableRaisingEvents = false;

                    _watchers.Remove(fsWatcherToRemove);
                    _queuedChanges.Remove(fsWatcherToRemove);
                }
            }
        }

        /// <summary>
        /// Requests an active search of the new root, then looks for a watcher whose path equals,
        /// contains or lies inside the root. No match creates a watcher. A watcher strictly inside
        /// the root is widened: a watcher on C:\a\b with new root C:\a becomes a watcher on C:\a.
        /// An equal or ancestor watcher is reused. The root is then marked accepted, which
        /// EnqueueRequests requires before routing events to it.
        /// </summary>
        protected override void OnElementAdded(IBardLocalPath localPathToElement, bool userNewRoot)
        {

            ObservedRoot observedRoot;
            lock (_observedPathsLock)
            {
                // The root must already be in ObservedPaths; the indexer throws otherwise.
                observedRoot = ObservedPaths[localPathToElement];
            }

            OnActiveSearchRequest(observedRoot);

            IBardLocalPath watcherPathToExtend = null;

            lock (_watchersLock)
            {
                // When several watcher paths match, the last one enumerated wins.
                foreach (var watcherPath in this._watchers.Values)
                {
                    if (watcherPath == localPathToElement ||
                        watcherPath.IsAncestorOf(localPathToElement) ||
                        localPathToElement.IsAncestorOf(watcherPath))
                    {
                        watcherPathToExtend = watcherPath;
                    }
                }
            }

            if (watcherPathToExtend == null)
            {
                AddNewWatcher(localPathToElement);
            }
            else if (!watcherPathToExtend.IsAncestorOf(localPathToElement) && watcherPathToExtend != localPathToElement)
            {
                ExtendWatcher(watcherPathToExtend, localPathToElement);
            }

            observedRoot.AcceptedByWatcher = true;
        }

        /// <summary>
        /// Returns if specified volume is FAT type.
        /// Does not work for UNC
        /// </summary>
        /// <param name="slashedRoot"></param>
        /// <returns></returns>
        /// <exception cref="UnauthorizedAccessException"></exception>
        public static bool IsVolumeFAT(string slashedRoot)
        {
            // Matches the root name exactly, such as C:\ from Path.GetPathRoot; a root in another
            // form matches no drive and gives false.
            var drives = DriveInfo.GetDrives();

            foreach (var driveInfo in drives)
            {
                if (driveInfo.RootDirectory.Name == slashedRoot)
                {
                    // DriveFormat is read only for the matching drive; it throws IOException when
                    // that drive is not ready.
                    return driveInfo.DriveFormat == FAT32DriveFormat ||
                           driveInfo.DriveFormat == FATDriveFormat;
                }
            }

            return false;
        }


        /// <summary>
        /// Only roots on a FAT or FAT32 volume are accepted by this observer.
        /// </summary>
        protected override bool CanObserve(ObservedRoot observedRoot)
        {
            return IsVolumeFAT(Path.GetPathRoot(observedRoot.LocalPath.FullPath));
        }

        /// <summary>
        /// Runs as one background task wrapped by ObserverHelper.HandleSynchronizationErrors. It
        /// first asks for an active search of every root that updates successfully and is accepted.
        /// It then drains the error and change queues in that order.
        /// </summary>
        public override void EnqueueRequests(IBardLocalPath localPath1, GuiProviderContext guiCtx)
        {
            ObserverHelper.HandleSynchronizationErrors(new ObserverHelper.BackgroundSynchronizationTask(() =>
            {
                lock (_observedPathsLock)
                {
                    foreach (var observedPath in ObservedPaths.Values)
                    {
                        // Update runs before AcceptedByWatcher is tested, so every root is
                        // refreshed even when not yet accepted; a false result skips the root.
                        if (observedPath.Update() && observedPath.AcceptedByWatcher)
                        {
                            this.OnActiveSearchRequest(observedPath);
                        }
                    }
                }

                Queue<object> errorObservers;
                Dictionary<object, QuickFSTree> changeLists;

                lock (_queuesLock)
                {
                    // The old collections are taken by reference and replaced, so the handlers
                    // keep writing into new ones while these are processed outside the lock.
                    errorObservers = this._queuedErrors;
                    this._queuedErrors = new Queue<object>();

                    changeLists = this._queuedChanges;

                    this._queuedChanges = new Dictionary<object, QuickFSTree>();

                    // Every watcher known at swap time gets an empty tree, keeping an entry for
                    // each watcher the handlers may index.
                    foreach (var observer in changeLists.Keys)
                    {
                        this._queuedChanges.Add(observer, new QuickFSTree());
                    }
                }

                List<ObservedRoot> errorNotifications = new List<ObservedRoot>();

                // A watcher that errored several times adds its roots to errorNotifications once
                // per error.
                foreach (var errorObserver in errorObservers)
                {
                    IBardLocalPath errorWatcherPath;

                    lock (_watchersLock)
                    {
                        // Skips the errored watcher if it has been removed since its error was
                        // queued.
                        if (!_watchers.TryGetValue(errorObserver, out errorWatcherPath))
                        {
                            continue;
                        }
                    }

                    lock (_observedPathsLock)
                    {
                        foreach (var observedRoot in ObservedPaths.Values)
                        {
                            if (observedRoot.Update() && observedRoot.AcceptedByWatcher)
                            {
                                if (observedRoot.LocalPath == errorWatcherPath || errorWatcherPath.IsAncestorOf(observedRoot.LocalPath))
                                {
                                    errorNotifications.Add(observedRoot);
                                }
                            }
                        }
                    }
                }

                this.OnActiveSearchRequest(errorNotifications);

                foreach (var changeObserver in changeLists.Keys)
                {
                    IBardLocalPath changesWatcherPath;

                    lock (_watchersLock)
                    {
                        // Trees of watchers removed since the swap are dropped.
                        if (!_watchers.TryGetValue(changeObserver, out changesWatcherPath))
                        {
                            continue;
                        }
                    }

                    QuickFSTree changesTree = changeLists[changeObserver];

                    // An empty tree means this watcher raised no events since the previous call.
                    if (!changesTree.HasAtLeast(1))
                    {
                        continue;
                    }

                    lock (_observedPathsLock)
                    {
                        foreach (var observedRoot in ObservedPaths.Values)
                        {
                            if (observedRoot.Update() && observedRoot.AcceptedByWatcher)
                            {
                                if (observedRoot.LocalPath == changesWatcherPath || changesWatcherPath.IsAncestorOf(observedRoot.LocalPath))
                                {
                                    // One tree instance is shared by the requests of all roots
                                    // under this watcher, stamped with the current local time.
                                    observedRoot.AddSynchronizationRequest(
                                        this._globalFactory.CreateChangesTreeRequest(
                                            observedRoot.LocalPath,
                                            changesTree,
                                            DateTime.Now,
                                            GuiProviderContext.InteractiveGui)
                                    );
                                }
                            }
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Empty body: a synchronize-now notification does nothing in this observer.
        /// </summary>
        protected override void OnSynchronizeNow(IBardLocalPath localPathToElement, JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferGroup transferGroup)
        {

        }
    }
}
