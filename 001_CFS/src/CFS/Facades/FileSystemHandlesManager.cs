/*
 * Keeps a reference-counted tree of open handles on cached file system paths and passes cache
 * change notices to registered callbacks. ObtainHandle adds one count to the root and to every
 * node along the path's ids, and closing or disposing the returned PathHandle takes them away
 * again; when a node drops to zero, the ids up to that node go to the cache's MarkAsObsolete.
 * Change notices come from the cache's FolderRefreshed event, from sharing changes, and from
 * remote paths queued by NotifyChangeInNotSharingParent, which a background thread refreshes after
 * a delay. A second background thread delivers batched changes to listeners on a five-second tick,
 * and Terminate stops both threads before terminating the cache.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Threading;
using RalvoRix;
using RalvoRix.Paths;
using JalraNia;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication.Exceptions.RemoteFileSystemExceptions;
using Utils;

namespace CFS.Facades
{
	public class FileSystemHandlesManager
    {
		private readonly CachedFileSystem fileSystem;
		/// <summary>
		/// Read and changed both by NotifyListeners and by the listener thread, always under
		/// listenersLock.
		/// </summary>
		private readonly List<ListenerRegistration> listeners = new List<ListenerRegistration>();
		private readonly object listenersLock = new object();
		private readonly Thread listenersThread;
		private readonly ManualResetEvent terminateEvent = new ManualResetEvent(false);
		/// <summary>
		/// Counts five-second ticks; compared with each registration's Index to decide whether a
		/// batched delivery is due.
		/// </summary>
		private int tickCount;
		private readonly Thread remoteChangesThread;
		private readonly ManualResetEvent remoteChangesTerminateEvent = new ManualResetEvent(false);
		/// <summary>
		/// Acts as a root above the first id of every path, so its count equals the number of
		/// acquisitions not yet released.
		/// </summary>
		private readonly FileSystemHandlesManagerNode rootNode = new FileSystemHandlesManagerNode();
		/// <summary>
		/// Guards every referenceAmount and subNodes in the tree, and is also handed to the tester
		/// so it reads the tree under the same lock.
		/// </summary>
		private readonly object treeLock = new object();
		private ILoggedUserContext userContext;
		private FileSystemHandlesManagerTester tester;
		/// <summary>
		/// Maps a queued remote path to the time it was first queued; later notices for the same
		/// path do not move that time.
		/// </summary>
		private Dictionary<IBardVisualRemotePath, DateTime> pendingRemoteChanges = new Dictionary<IBardVisualRemotePath, DateTime>();
		private object pendingRemoteChangesLock = new object();

		public FileSystemHandlesManager(CachedFileSystem cachedFileSystem, ILoggedUserContext loggedUserContext)
		{
			userContext = loggedUserContext;
			fileSystem = cachedFileSystem;
			// The tester is bound to the root and treeLock here; the Tester setter and SetTester
			// bind any replacement the same way.
			tester = new FileSystemHandlesManagerTester(null);
			tester.SetRootNode(rootNode, treeLock);
			fileSystem.FolderRefreshed += OnFolderRefreshed;
			listenersThread = new Thread(delegate()
			{
				// WaitOne returns false on timeout, so this loop runs about every five seconds
				// until terminateEvent is set.
				while (!terminateEvent.WaitOne(5000, false))
				{
					Interlocked.Increment(ref tickCount);
					lock (listenersLock)
					{
						List<ListenerRegistration> failed = new List<ListenerRegistration>();
						foreach (ListenerRegistration registration in listeners)
						{
							// Immediate listeners are called directly from NotifyListeners; only
							// batched listeners are served here.
							if (registration.WakeupFrequency == ListenerWakeupFrequency.EachFiveSeconds)
							{
								// Index records the tick of registration or of the last successful
								// delivery, so a listener registered at tick 3 is first served at
								// tick 4.
								if (tickCount - registration.Index >= 1)
								{
									try
									{
										// Changes is cleared and Index advanced only after the
										// callback returns, so if the callback throws, the batch
										// is kept for the next tick.
										registration.Callback(registration.Changes);
										registration.Changes.Clear();
										registration.Index = tickCount;
									}
									catch (RemoteFileSystemException exc)
									{
										// A remote file system error keeps the registration and
										// its pending changes for a retry on the next tick.
										Logger.WriteException(userContext, exc);
									}
									catch (System.Net.Sockets.SocketException exc)
									{
										// Socket and remoting failures mark the registration for
										// removal, so that callback is not called again.
										Logger.WriteException(userContext, exc);
										failed.Add(registration);
									}
									catch (RemotingException exc)
									{
										Logger.WriteException(userContext, exc);
										failed.Add(registration);
									}
								}
							}
						}
						// Removal happens after the foreach because changing a List while
						// enumerating it throws.
						foreach (ListenerRegistration registration in failed)
						{
							listeners.Remove(registration);
						}
					}
				}
			});
			listenersThread.Name = "File system handles manager";
			listenersThread.IsBackground = true;
			listenersThread.Start();
			remoteChangesThread = new Thread(delegate()
			{
				// Polls every second and stops on the same terminateEvent as the listener thread.
				while (!terminateEvent.WaitOne(1000, false))
				{
					// The lock is held through each refresh, so NotifyChangeInNotSharingParent
					// waits while refreshes run.
					lock (pendingRemoteChangesLock)
					{
						List<IBardVisualRemotePath> processed = new List<IBardVisualRemotePath>();
						foreach (var remotePath in pendingRemoteChanges.Keys)
						{
							DateTime lastChange = pendingRemoteChanges[remotePath];
							// A path queued at second 0 is refreshed on the first poll after
							// second 5, so about five to six seconds later.
							if ((DateTime.Now - lastChange).TotalSeconds > 5)
							{
								try
								{
									// The handle counts the path as acquired for the duration of
									// the refresh; disposing it releases the count and may mark
									// the path obsolete.
									using (var fsh = ObtainHandle(remotePath))
									{
										// Blocks until the cache finishes and throws
										// CannotRetrieveFolderDataException when the refresh
										// reported an error.
										fsh.Refresh(RefreshPriority.Low);
										var internalPath = fsh.GetInternalPath();
										NotifyListeners(internalPath, false);
									}
								}
								catch (FileSystemElementIsNotDirectory)
								{
								}
								catch (CannotRetrieveFolderDataException)
								{
								}
								catch (FileSystemElementNotFoundException fsenfe)
								{
									Logger.WriteException(userContext, fsenfe);
								}
								catch (RemoteFileSystemException dfsExc)
								{
									Logger.WriteException(userContext, dfsExc);
								}
								catch (Exception e)
								{
									Logger.WriteException(userContext, e);
								}
								// The path is dequeued whatever the outcome, so a failed refresh
								// only happens again if the path is queued again.
								processed.Add(remotePath);
							}
						}
						foreach (var key in processed)
						{
							pendingRemoteChanges.Remove(key);
						}
					}
				}
			});
			remoteChangesThread.Name = "File system remote folder change listener";
			remoteChangesThread.IsBackground = true;
			remoteChangesThread.Start();
		}

		/// <summary>
		/// Sends one separate notice for each folder the cache reports as changed.
		/// </summary>
		private void OnFolderRefreshed(object fileSystemObj, FolderRefreshedEventArgs args)
		{
			foreach (var path in args.FoldersChanged)
			{
				NotifyListeners(path, false);
			}
		}

        /// <summary>
        /// Builds a single description shared by every listener: Immediate callbacks run
        /// synchronously on the caller's thread under listenersLock, and any exception they throw
        /// reaches the caller and skips the listeners after it; other listeners get it added to
        /// their batch.
        /// </summary>
        private void NotifyListeners(InternalPath path, bool sharingChanged)
        {
            JalraNia.HighLevelLogic.ICacheChangeDescription cacheChangeDescription;
            lock (listenersLock)
            {
                cacheChangeDescription = new CFS.Facades.Descriptions.CacheChangeDescription(path, sharingChanged);
                ICollection<JalraNia.HighLevelLogic.ICacheChangeDescription> list;
                list = new List<ICacheChangeDescription>();
                list.Add(cacheChangeDescription);
                foreach (var registration in listeners)
                {
                    if (registration.WakeupFrequency == ListenerWakeupFrequency.Immediate)
                    {
                        registration.Callback(list);
                    }
                    else
                    {
                        registration.Changes.Add(cacheChangeDescription);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one count to the root and to each node on the path, creating missing nodes with a
        /// count of 1. For example, acquiring [3, 7] on an empty tree gives root 1, node 3 at 1,
        /// node 7 at 1; then acquiring [3] gives root 2, node 3 at 2.
        /// </summary>
        private void AcquirePath(InternalPath requestedIdPath)
        {
            lock (treeLock)
            {
                ++rootNode.referenceAmount;
                FileSystemHandlesManagerNode currentNode = rootNode;
                foreach (ulong currentId in requestedIdPath.IdPath)
                {
                    if (currentNode.subNodes.ContainsKey(currentId))
                    {
                        FileSystemHandlesManagerNode next = currentNode.subNodes[currentId];
                        ++next.referenceAmount;
                        currentNode = next;
                    }
                    else
                    {
                        FileSystemHandlesManagerNode newNode = new FileSystemHandlesManagerNode() {referenceAmount = 1};
                        currentNode.subNodes.Add(currentId, newNode);
                        currentNode = newNode;
                    }
                }
                // A count of 1 on the last node means this is the only live acquisition reaching
                // that node.
                if (currentNode.referenceAmount == 1)
                {
                    tester.DebugToText("SHA" + requestedIdPath);
                }
            }
        }

        /// Returns true iff the given path is a valid handle point.
        public bool CheckPath(JalraNia.FunctionalSubsystems.CachedFileSystem.InternalPath idPath)
        {
            // Every id except the last must exist with a nonzero count; the last may be missing or
            // at zero, and an empty path returns true.
            lock (treeLock)
            {
                FileSystemHandlesManagerNode currentNode = rootNode;
                for (int k = 0; k < idPath.IdPath.Count; k++)
                {
                    ulong id = idPath.IdPath[k];
                    if (currentNode.subNodes.ContainsKey(id))
                    {
                        FileSystemHandlesManagerNode next = currentNode.subNodes[id];
                        currentNode = next;
                        if (next.referenceAmount == 0 && k < idPath.IdPath.Count - 1)
                        {
                            return false;
                        }
                    }
                    else if (k < idPath.IdPath.Count - 1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes one count along the path and collects ids up to and including the first node
        /// that reaches zero. With [3, 7] and [3] each held once, releasing [3, 7] leaves node 3 at
        /// 1 and node 7 at 0, so [3, 7] is marked obsolete; then releasing [3] marks [3]. Nodes at
        /// zero stay in the tree.
        /// </summary>
        private void ReleasePath(InternalPath requestedIdPath)
		{
			lock (treeLock)
			{
				// this way we'll also be accounting for the fake root
				--rootNode.referenceAmount;
				FileSystemHandlesManagerNode currentNode = rootNode;
				List<ulong> obsoletePath = new List<ulong>();
				bool mustMarkAsObsolete = false;
				foreach (ulong currentId in requestedIdPath.IdPath)
				{
					if (currentNode.subNodes.ContainsKey(currentId))
					{
						FileSystemHandlesManagerNode next = currentNode.subNodes[currentId];
                        --next.referenceAmount;
						currentNode = next;
                        if (!mustMarkAsObsolete)
                            obsoletePath.Add(currentId);
						if (next.referenceAmount == 0)
						{
							mustMarkAsObsolete = true;
						}
						else if (next.referenceAmount < 0)
						{
							next.referenceAmount = 0;
							// Counts already lowered earlier on the path, including the root's,
							// stay lowered when this throws.
							throw new InvalidOperationException("Hay mas Close que Get");
						}
					}
					else
					{
						// if it's not in this point of the tree, it was already incorrectly removed.
						throw new InvalidOperationException("Hay mas Close que Get");
					}
				}
				// Only the shortest prefix that reached zero is marked, not each deeper node below
				// it.
				if (mustMarkAsObsolete)
				{
					var id = new InternalPath(obsoletePath);
					fileSystem.MarkAsObsolete(id);
                    tester.DebugToText("SHR" + id);
                }
			}
		}

		public FileSystemHandlesManagerTester Tester
		{
			get { return tester; }
			set
			{
				tester = value;
				tester.SetRootNode(rootNode, treeLock);
			}
		}

		public void SetTester(FileSystemHandlesManagerTester tester)
		{
			this.tester = tester;
		    this.tester.SetRootNode(rootNode, treeLock);
		}

		/// <summary>
		/// Index starts at the current tick, so the first batched delivery comes on the next tick.
		/// </summary>
		public void AddChangeListener(CacheChangedCallback listener, ListenerWakeupFrequency frequency)
		{
			lock (listenersLock)
			{
				var registration = new ListenerRegistration();
				registration.Index = tickCount;
				registration.WakeupFrequency = frequency;
				registration.Callback = listener;
				listeners.Add(registration);
			}
		}

        /// <summary>
        /// The count is taken before the handle exists; each handle must be closed or disposed for
        /// the counts to return to their earlier values.
        /// </summary>
        public IFileSystemHandle ObtainHandle(InternalPath idPath)
		{
			AcquirePath(idPath);
			return new PathHandle(idPath, this);
		}

		public IFileSystemHandle ObtainHandle(IBardVisualRemotePath remotePath)
		{
			// Converts the remote path to ids through the cache, which may create the ids, before
			// the usual acquisition.
			InternalPath idPath = fileSystem.GetOrCreateFullInternalIdPath(remotePath);
			return ObtainHandle(idPath);
		}

		// This is where the synchronization concern meets the absence of a true destructor in cs.
		private void ReleaseHandle(IFileSystemHandle handle)
		{
			if (!(handle is PathHandle))
			{
				throw new ArgumentException("Handle has wrong type");
			}
			PathHandle casted = handle as PathHandle;
            // The Released flag makes a second Close or Dispose on the same handle do nothing, so
            // the path is released once.
            if (!casted.Released)
            {
                casted.Released = true;
                ReleasePath(casted.GetInternalPath());
            }
        }

		public void NotifySharingStatusChange(InternalPath idPath)
		{
            // Warning: This hack is used in order to make the onlinestatus change automatically.
            // It will generate a cachechangedescription telling that the shared element must
            // be refreshed. YES: the parent(root) will be refreshed!
            InternalPath rootPath = new InternalPath(new ulong[] { 3 });
            NotifyListeners(rootPath, true);
        }

        /// <summary>
        /// Only the first notice for a path is timed, so a path is refreshed about five seconds
        /// after its first notice, however many follow.
        /// </summary>
        public void NotifyChangeInNotSharingParent(IBardVisualRemotePath path)
        {
            lock (pendingRemoteChangesLock)
            {
                if (!pendingRemoteChanges.ContainsKey(path))
                {
                    pendingRemoteChanges.Add(path, DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Setting terminateEvent ends both polling loops; each Join waits for the current pass to
        /// finish before the cache is terminated.
        /// </summary>
        public void Terminate()
		{
			terminateEvent.Set();
			listenersThread.Join();
            remoteChangesTerminateEvent.Set();
			remoteChangesThread.Join();
			fileSystem.Terminate();
		}

        // This class implements a handle on an element in the cached file system.
        // It allows for refreshing elements and keeping track of how many instances are browsing a given element
        // in the file system.
		private sealed class PathHandle : MarshalByRefObject, IFileSystemHandle, IDisposable
		{
			private readonly InternalPath path;
			private readonly FileSystemHandlesManager manager;

			/// <summary>
			/// Set by ReleaseHandle the first time the handle is closed.
			/// </summary>
			public bool Released;

			public PathHandle(InternalPath path, FileSystemHandlesManager internalInstance)
			{
				this.path = path;
				manager = internalInstance;
			}

			public void Close()
			{
				manager.ReleaseHandle(this);
			}

			public IFileSystemElement GetChildIfExists(string name)
			{
				return manager.fileSystem.GetChildIfExists(path, name);
			}

			public InternalPath GetInternalPath()
			{
				return path;
			}

			/// <summary>
			/// Refreshes this folder with the given priority and waits for it before reading its
			/// contents.
			/// </summary>
			public IDirectory GetContents(RefreshPriority priority)
			{
				Refresh(priority);
				return manager.fileSystem.GetFolderContents(path);
			}

			public void Dispose()
			{
				Close();
			}

			/// <summary>
			/// The root comes straight from the cache and a file comes back as a snapshot; a
			/// directory comes back as a snapshot when its parent node is valid or the parent is
			/// the root, and otherwise the parent's contents are loaded through a temporary handle
			/// and resolution runs again without a refresh.
			/// </summary>
			private IFileSystemElement ResolveElement(bool wantsRefresh, RefreshPriority? refresh)
			{
				if (path.IsRoot())
				{
					return manager.fileSystem.GetRoot();
				}
				InternalPath parent = path.GetParent();
				CachedDirectoryNode parentNode = manager.fileSystem.GetElementForPath(parent);
				// The refresh applies to the parent folder, and parentNode was read before it.
				if (wantsRefresh && refresh.HasValue)
				{
					using (var handle = manager.ObtainHandle(parent))
					{
						handle.Refresh(refresh.Value);
					}
				}
				ElementType elType;
				var fse = manager.fileSystem.GetElementByIdPath(path, out elType);
				if (elType == ElementType.FileEntry)
				{
					return ((CachedFile) fse).CreateSnapshot();
				}
				var dir = (CachedDirectoryNode) fse;
				if (parentNode.IsValid() || parent.IsRoot())
				{
					return dir.CreateStateSnapshot();
				}
				{
					using (var handle = manager.ObtainHandle(parent))
					{
						handle.GetContents();
						return ResolveElement(false, null);
					}
				}
			}

			public IDirectory GetContents()
			{
				return manager.fileSystem.GetFolderContents(path);
			}

			public IFileSystemElement GetElement()
			{
				return ResolveElement(false, null);
			}

			public IFileSystemElement GetElement(RefreshPriority priority)
			{
				return ResolveElement(true, priority);
			}

			/// <summary>
			/// Waits on Refreshed until the cache has handled the request, then returns WasIgnored
			/// from the result.
			/// </summary>
			public bool Refresh(RefreshPriority priority)
			{
				var rr = new Refreshing.RefreshResult();
				manager.fileSystem.RefreshFolder(path, priority, rr);
				rr.Refreshed.WaitOne();
				if (rr.ExceptionRaised != null)
				{
					throw new CannotRetrieveFolderDataException(rr.ExceptionRaised);
				}
				return rr.WasIgnored;
			}

			public IDirectory GetContents(RefreshPriority priority, DateTime? lastChange)
			{
				return manager.fileSystem.GetFolderContents(path, lastChange);
			}

			public IBardVisualRemotePath GetRemotePath()
			{
				return manager.fileSystem.GetVisualRemotePath(path);
			}

			public void Accept(IFileSystemElementVisitor visitor)
			{
				IFileSystemElement element = GetElement();
				// FSEVisitor is given a callback that swaps element for this path's folder
				// contents, and the caller's visitor is then applied to whatever element holds
				// afterwards.
				element.Accept(new FSEVisitor(e => { element = GetContents(); }));
				element.Accept(visitor);
			}

			public System.Threading.WaitHandle RefreshAsync(RefreshPriority priority)
			{
				var refreshQuery = manager.fileSystem.RefreshFolderAsync(path, DateTime.MinValue, priority);
				// When the cache returns no query, an already signalled event is returned so
				// callers can wait in the same way.
				if (refreshQuery != null)
				{
					return refreshQuery.Refreshed;
				}
				return new ManualResetEvent(true);
			}
		}
	}

    // Node of the manager's tree which allows for locking on the FS tree structure
    // and keeps track of the number of instances of handles on each node.
    public class FileSystemHandlesManagerNode
    {
        /// <summary>
        /// Number of acquisitions not yet released that pass through this node; it is not removed
        /// when it drops to zero.
        /// </summary>
        public int referenceAmount;
        public SortedDictionary<ulong, FileSystemHandlesManagerNode> subNodes = new SortedDictionary<ulong, FileSystemHandlesManagerNode>();
    }
}
