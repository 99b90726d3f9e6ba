/*
 * Keeps a cached folder tree filled from a remote data provider and refreshes it in the
 * background. Callers read folder snapshots. A read first waits for a refresh when the cached
 * folder is invalid or was validated before a given date. Each refresh request goes to a shared
 * coordinator with one of three priority managers, and a successful refresh then queues the
 * folder's direct subfolders at continuous priority. A below-normal background thread queues every
 * known folder once a minute. Each batch's completion handles are merged into one signal so the
 * wait can also end on termination, and folders reported as changed are published through
 * FolderRefreshed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CFS.Facades.Descriptions;
using CFS.Refreshing;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;
using Language;
using Utils;

namespace CFS
{
    public class CachedFileSystem
    {
        /// <summary>
        /// Set only by Terminate. It ends the minute loop of the refresh thread and takes
        /// precedence over a batch still being waited on in WaitEndOfRefreshOperations.
        /// </summary>
        private readonly ManualResetEvent m_TerminateEvent;
        /// <summary>
        /// Filled once in the constructor with three entries. RefreshFolder rejects any priority
        /// that has no entry here.
        /// </summary>
        private readonly Dictionary<RefreshPriority, CacheManager> m_RefreshingStrategies;
        private readonly FolderRefreshCoordinator m_FoldersToRefreshQueue;
        private readonly FileSystemContext m_FoldersTree;
        private readonly Thread m_ActivityExecutionThread;
        private readonly ILoggedUserContext m_LoggedUserContext;
		/// <summary>
		/// Handlers are invoked by OnFolderRefreshed, which runs on the refresh thread or on
		/// thread-pool callbacks, never on the thread that subscribed.
		/// </summary>
		private ThreadSafeEventWrapper<FolderRefreshedEventArgs> m_FolderRefreshed = new ThreadSafeEventWrapper<FolderRefreshedEventArgs>();

		public event EventHandler<FolderRefreshedEventArgs> FolderRefreshed
		{
			add
			{
				m_FolderRefreshed.AddHandler(value);
			}
			remove
			{
				m_FolderRefreshed.RemoveHandler(value);
			}
		}

        public CachedFileSystem(IRemoteDataProvider dataProvider, ILoggedUserContext loggedUserContext)
        {
            if (dataProvider == null)
            {
                throw new ArgumentNullException("dataProvider");
            }
            if (loggedUserContext == null)
            {
                throw new ArgumentNullException("loggedUserContext");
            }
            m_LoggedUserContext = loggedUserContext;
            // The tree and the strategies must exist before the coordinator is built from them.
            // The thread starts last because its loop uses all of them.
            m_FoldersTree = new FileSystemContext(dataProvider);
            m_RefreshingStrategies = new Dictionary<RefreshPriority, CacheManager>();
            FillRefreshingStrategies();
            m_TerminateEvent = new ManualResetEvent(false);
            m_FoldersToRefreshQueue = new FolderRefreshCoordinator(m_FoldersTree, m_RefreshingStrategies.Values);
            m_ActivityExecutionThread = new Thread(RefreshingThreadExecution) { Name = "FoldersRefreshing", IsBackground = true, Priority = ThreadPriority.BelowNormal };
            m_ActivityExecutionThread.Start();
        }

        private void FillRefreshingStrategies()
        {
            // These are the only three priorities RefreshFolder accepts. Subtree follow-ups and
            // the periodic pass always use the BackgroundContinuous manager.
            m_RefreshingStrategies[RefreshPriority.BackgroundLong] = new CacheManager(10, TimeSpan.FromSeconds(5), ThreadPriority.Normal);
            m_RefreshingStrategies[RefreshPriority.BackgroundContinuous] = new CacheManager(2, TimeSpan.FromSeconds(60), ThreadPriority.Lowest);
            m_RefreshingStrategies[RefreshPriority.BecauseOfHighLevelRequest] = new CacheManager(15, TimeSpan.FromSeconds(0), ThreadPriority.AboveNormal);
        }

        public IDirectory GetRoot()
        {
            return m_FoldersTree.GetRootFolder().CreateSnapshot();
        }

        public IDirectory GetFolderContents(InternalPath path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            // With DateTime.MinValue as the limit, no validation date is older than required, so
            // only an invalid folder triggers a refresh.
            return GetFolderContents(path, DateTime.MinValue);
        }

        /// <summary>
        /// Blocks until any needed refresh finishes, then returns a snapshot of the cached folder.
        /// A null minDate makes the lifted date comparison false, so, as with MinValue, only
        /// invalid folders are refreshed. A refresh failure is rethrown wrapped in
        /// CannotRetrieveFolderDataException.
        /// </summary>
        public IDirectory GetFolderContents(InternalPath path, DateTime? minDate)
        {
            try
            {
                var refreshResult = RefreshFolderAsync(path, minDate, RefreshPriority.BackgroundLong);
                if (refreshResult != null)
                {
                    // The wait has no timeout, so the call returns only once the coordinator
                    // signals Refreshed.
                    refreshResult.Refreshed.WaitOne();
                    if (refreshResult.ExceptionRaised != null)
                    {
                        throw new CannotRetrieveFolderDataException(refreshResult.ExceptionRaised);
                    }
                }
                // The node is looked up again after the wait, so the snapshot is taken from the
                // refreshed state.
                return m_FoldersTree.GetDirectory(path).CreateSnapshot();
            }
            catch (FileSystemElementNotFoundException)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when the cached folder is valid and was validated no earlier than minDate.
        /// Otherwise it queues a refresh and returns the result, whose Refreshed handle the caller
        /// can wait on. For example, a folder validated one minute before minDate is refreshed. An
        /// unknown path surfaces from the tree lookup as FileSystemElementNotFoundException.
        /// </summary>
        public RefreshResult RefreshFolderAsync(InternalPath path, DateTime? minDate, RefreshPriority priority)
        {
            try
            {
                var folderNode = m_FoldersTree.GetDirectory(path);
                if (!folderNode.IsValid() || folderNode.GetLastValidated() < minDate)
                {
                    var result = new RefreshResult();
                    RefreshFolder(path, priority, result);
                    return result;
                }
                return null;
            }
            catch (FileSystemElementNotFoundException)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks its arguments and arranges the subtree follow-up before it hands the folder to
        /// the coordinator with the manager for the priority. Any failure in those steps is logged
        /// with the user context and rethrown.
        /// </summary>
        public void RefreshFolder(InternalPath path, RefreshPriority priority, IRefreshRequestResult refreshResult)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            if (refreshResult == null)
            {
                throw new ArgumentNullException("refreshResult");
            }
            if (refreshResult.Refreshed == null)
            {
                throw new ArgumentException("refreshResult.Refreshed event cannot be null.");
            }
            if (!m_RefreshingStrategies.ContainsKey(priority))
            {
                throw new ArgumentException(string.Format("{0} '{1}'.", Resource.EX_UnknownPriorityExceptionMessage, priority));
            }
            try
            {
                var folder = m_FoldersTree.GetDirectory(path);
                // This is a one-shot wait with no timeout, registered before the folder is queued.
                // When Refreshed is set and the request was neither ignored nor failed, the
                // folder's direct subfolders are queued and their batch is awaited, all on a
                // thread-pool thread.
                ThreadPool.RegisterWaitForSingleObject(refreshResult.Refreshed, (state, timedOut) =>
                    {
                        IRefreshRequestResult res = (IRefreshRequestResult)state;
                        if (!res.WasIgnored)
                        {
                            if (res.ExceptionRaised == null)
                            {
                                RefreshSubTree(folder);
                            }
                        }
                    }, refreshResult, Timeout.Infinite, true);
                m_FoldersToRefreshQueue.RefreshFolder(folder, m_RefreshingStrategies[priority], refreshResult);
            }
            catch (Exception ex)
            {
                Logger.WriteException(m_LoggedUserContext, ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the live cached node rather than a snapshot, unlike the public read methods.
        /// </summary>
        internal CachedDirectoryNode GetElementForPath(InternalPath path)
        {
            return m_FoldersTree.GetDirectory(path);
        }

        public IFileSystemElement GetElementByIdPath(InternalPath path, out ElementType foundElementType)
        {
            return m_FoldersTree.FindElement(path, out foundElementType);
        }

        public void MarkAsObsolete(InternalPath path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            // Only the tree is updated here. No refresh is queued.
            m_FoldersTree.MarkSubtreeObsolete(path);
        }

        public InternalPath GetOrCreateFullInternalIdPath(IBardVisualRemotePath path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            InternalPath returnValue;
            // The tree's sync root is held so the resolution runs as one step with respect to
            // other code that locks the same root.
            lock (m_FoldersTree.GetSyncRoot())
            {
                returnValue = m_FoldersTree.ResolveRemotePath(path);
            }
            return returnValue;
        }

        public IBardVisualRemotePath GetVisualRemotePath(InternalPath idPath)
        {
            if (idPath == null)
            {
                throw new ArgumentNullException("idPath");
            }
            return m_FoldersTree.ToRemotePath(idPath);
        }

        /// <summary>
        /// Stops and joins the refresh thread first, so that thread queues no more folders. Only
        /// then are the coordinator's entries marked obsolete and the tree's worker signalled.
        /// </summary>
        public void Terminate()
        {
            m_TerminateEvent.Set();
            m_ActivityExecutionThread.Join();
            m_FoldersToRefreshQueue.MarkAllObsolete();
            m_FoldersTree.SignalWorker();
        }

        public IFileSystemElement GetChildIfExists(InternalPath parentId, string name)
        {
            return m_FoldersTree.GetChildElement(parentId, name);
        }

        /// <summary>
        /// Waits for either termination or the whole batch. It then raises FolderRefreshed with the
        /// paths of changed folders, unless every refresh in the batch failed. For three folders
        /// where one failed and one changed, the event carries one path; if all three failed,
        /// nothing is raised. On termination it returns without raising anything.
        /// </summary>
        private void WaitEndOfRefreshOperations(RefreshBatchItem[] states)
        {
            if (states.Length == 0)
            {
                return;
            }
            var waitEvents = new EventWaitHandle[] { m_TerminateEvent, CreateCompositeSignal(states) };
            // WaitAny reports the lowest index among signalled handles, so termination wins when
            // both are set.
            var signaledEventIndex = WaitHandle.WaitAny(waitEvents);
            if (signaledEventIndex == 0)
            {
                return;
            }
            uint nNotrefreshed = 0;
            FolderRefreshedEventArgs notificationMessage = new FolderRefreshedEventArgs();
			for (int i = 0; i < states.Length; ++i)
            {
                var result = states[i].refreshResult;
				var folder = states[i].element;
                var ex = result.ExceptionRaised;
                // A folder is listed whenever its result reports a change, even if that same
                // result also carries an exception.
                if (result.SomethingChanged)
                {
                    notificationMessage.FoldersChanged.Add(folder.GetInternalPath());
                }
                if (ex != null)
                {
					++nNotrefreshed;
                }
            }
            if (nNotrefreshed < states.Length)
            {
				OnFolderRefreshed(notificationMessage);
            }
        }

        /// <summary>
        /// Runs from the one-shot callback registered in RefreshFolder. It queues each direct
        /// subfolder at continuous priority and then waits for that batch.
        /// </summary>
        private void RefreshSubTree(CachedDirectoryNode rootInRefresh)
        {
            // The subfolder count is read again on every pass. The bound check stops the loop from
            // overrunning the array if the list grows meanwhile. If it shrinks, the array is
            // trimmed to the filled slots.
            RefreshBatchItem[] refreshStates = new RefreshBatchItem[rootInRefresh.GetSubdirectories().Count];
            int nFilled = 0;
            for (int i = 0; i < rootInRefresh.GetSubdirectories().Count; ++i)
            {
                if (i >= refreshStates.Length)
                {
                    break;
                }
                refreshStates[i].element = (CachedDirectoryNode)rootInRefresh.GetSubdirectories()[i];
                refreshStates[i].refreshResult = new RefreshResult();
                m_FoldersToRefreshQueue.RefreshFolder(refreshStates[i].element, m_RefreshingStrategies[RefreshPriority.BackgroundContinuous], refreshStates[i].refreshResult);
                nFilled = i + 1;
            }
            Array.Resize(ref refreshStates, nFilled);
            WaitEndOfRefreshOperations(refreshStates);
        }

        /// <summary>
        /// Loops on the dedicated background thread until termination. Every 60 seconds it queues
        /// every directory in the tree at continuous priority and waits for that batch to finish.
        /// The next interval starts only after the wait, so slow refreshes stretch the cycle.
        /// WaitOne returns true once the terminate event is set, which ends the loop.
        /// </summary>
        private void RefreshingThreadExecution()
        {
            while (!m_TerminateEvent.WaitOne(60000, false))
            {
                ICollection<CachedDirectoryNode> folders = m_FoldersTree.GetAllDirectories();
                if (folders.Count > 0)
                {
                    // The array is sized from Count and filled in enumeration order.
                    RefreshBatchItem[] refreshStates = new RefreshBatchItem[folders.Count];
                    int iFolder = 0;
                    foreach (var folderNode in folders)
                    {
                        refreshStates[iFolder].refreshResult = new RefreshResult();
                        refreshStates[iFolder].element = folderNode;
                        m_FoldersToRefreshQueue.RefreshFolder(refreshStates[iFolder].element, m_RefreshingStrategies[RefreshPriority.BackgroundContinuous], refreshStates[iFolder].refreshResult);
                        ++iFolder;
                    }
                    WaitEndOfRefreshOperations(refreshStates);
                }
            }
        }

		/// <summary>
		/// Raises through the thread-safe wrapper. Subclasses can override this to observe or
		/// extend the notification.
		/// </summary>
		protected virtual void OnFolderRefreshed(FolderRefreshedEventArgs e)
		{
			m_FolderRefreshed.Raise(this, e);
		}

		/// <summary>
		/// Merges a batch's Refreshed handles into one event that is set once all of them are
		/// signalled. WaitHandle.WaitAll accepts at most 64 handles, so each block of up to 64
		/// handles is waited on by its own thread-pool work item. For 130 states, (130 - 1) / 64 +
		/// 1 = 3 workers and 130 % 64 = 2, so the blocks hold 64, 64 and 2 handles. For 128 states,
		/// the remainder 0 becomes 64. The batch must not be empty, which
		/// WaitEndOfRefreshOperations ensures.
		/// </summary>
		private static EventWaitHandle CreateCompositeSignal(RefreshBatchItem[] states)
        {
            const int maxNumberOfWaitHandlesPerThread = 64;
            var numberOfWorkers = (states.Length - 1) / maxNumberOfWaitHandlesPerThread + 1;

            int nLastBlockShift = states.Length % maxNumberOfWaitHandlesPerThread;
            if (nLastBlockShift == 0)
            {
                nLastBlockShift = maxNumberOfWaitHandlesPerThread;
            }
            var terminationEvent = new ManualResetEvent(false);
            var blockNotificationData = new WaitGroupState();
            blockNotificationData.groupCount = numberOfWorkers;
            blockNotificationData.doneEvent = terminationEvent;
            blockNotificationData.completedCount = 0;
            for (int i = 0; i < numberOfWorkers; ++i)
            {
                WaitAllWorker startingData = new WaitAllWorker();
                startingData.state = blockNotificationData;

                var numberEvents = (i == numberOfWorkers - 1) ? nLastBlockShift : maxNumberOfWaitHandlesPerThread;
                startingData.waitHandles = new EventWaitHandle[numberEvents];
                for (int eventNumber = 0; eventNumber < numberEvents; ++eventNumber)
                {
                    // Block i covers states from i * 64 onward, so the blocks tile the array
                    // without overlap.
                    startingData.waitHandles[eventNumber] = states[i * maxNumberOfWaitHandlesPerThread + eventNumber].refreshResult.Refreshed;
                }
                // The block index is passed as state, but the worker uses only its own fields.
                ThreadPool.QueueUserWorkItem(startingData.SignalWhenAllDone, i);
            }
            return terminationEvent;
        }

        #region Private classes and structures

        /// <summary>
        /// One worker exists per block of handles, and all workers of a batch share one
        /// WaitGroupState.
        /// </summary>
        private sealed class WaitAllWorker
        {
            public WaitGroupState state;
            public EventWaitHandle[] waitHandles;

            public void SignalWhenAllDone(object workerState)
            {
                WaitHandle.WaitAll(waitHandles);
                ManualResetEvent lockObject = state.doneEvent;
                // The count is updated under the shared event's lock so that exactly one worker,
                // the last to finish, sees completedCount reach groupCount and sets the event.
                lock (lockObject)
                {
                    ++state.completedCount;
                    if (state.completedCount == state.groupCount)
                    {
                        state.doneEvent.Set();
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a queued folder with the result whose Refreshed handle, change flag and exception
        /// are read once the batch ends.
        /// </summary>
        private struct RefreshBatchItem
        {
            public CachedDirectoryNode element;
            public IRefreshRequestResult refreshResult;
        }

        /// <summary>
        /// Shared completion count for one composite signal. groupCount is the number of workers,
        /// and doneEvent doubles as the lock object.
        /// </summary>
        private sealed class WaitGroupState
        {
            public int groupCount;
            public ManualResetEvent doneEvent;
            public int completedCount;
        }
        #endregion
    }
}
