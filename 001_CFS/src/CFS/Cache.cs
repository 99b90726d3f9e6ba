/*
 * Keeps an in-memory tree of directory and file nodes under a RootDirectory. It turns textual
 * remote paths into lists of internal ids, creating missing nodes on the way, and walks such id
 * lists back to nodes or visual paths. Every tree walk runs under one root lock, and per-directory
 * SnapshotLock objects are taken beneath it, parent before child where they nest. A background
 * thread advances a tick counter about every five seconds. MarkAsObsolete stamps a subtree with
 * the current tick, path resolution clears the stamp per directory, stale subtrees later have
 * their children dropped, and Terminate stops that thread.
 */
namespace CFS
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using RalvoRix.Paths;
    using JalraNia.FunctionalSubsystems.CachedFileSystem;
    using JalraNia.FunctionalSubsystems.Exceptions;
    using JalraNia.RemoteCommunication;

    internal class Cache
    {
        #region private attributes

        /// <summary>
        /// Guards the whole node tree. It is held by every walk, creation, obsolescence marking and
        /// forgetting pass, and CacheLockObject hands it out so callers can serialise with them.
        /// </summary>
        private readonly object _rootLock = new object();

        /// <summary>
        /// Background thread running ForgettingProc. The event stays unset until Terminate, and its
        /// timed wait doubles as the delay between ticks.
        /// </summary>
        private readonly Thread _forgettingThread;
        private readonly ManualResetEvent _forgettingProcEvent = new ManualResetEvent(false);

        private readonly IRemoteDataProvider _dataProvider;

        private readonly Nodes.VirtualDirectories.RootDirectory _root;

        /// <summary>
        /// Next id to hand out, not the last one given. NextInternalId returns this value and then
        /// increments it, so the first call yields 4 and ids 0 to 3 never come from that property.
        /// Zero is read elsewhere as "no id".
        /// </summary>
        internal UInt64 _lastInternalIdUsed = 4;

        private readonly object _internalIdAssignmentLockObject = new object();

        #region private constants

        private const string C_AfterQuestionMarkNumberExpected = "Expected number after \"?\"";
        private const string C_InvalidExplicitInternalId = "Explicit given internal id does not exist";
        private const string C_LeafIsFile = "Obtaining path for file instead of directory - situation out of system design !";
        private const string C_DirectoryDoesntExist = "Directory does not exist"; // gdzie indziej moze byc szukany plik !
        private const string C_FileOrDirectoryDoesntExist = "Specified file or directory does not exist";
        private const string C_FileAsNotLeaf = "Encountered file node during traversing id-path segments as not most distant";
        private const string C_PathIdIsFile = "Given id-path describes file, not a directory";

        private const char SpecialDirectoryPrefix = '?';

        #endregion

        #endregion

        /// <summary>
        /// Builds the root node before the forgetting thread starts, so the first forgetting pass
        /// already has a root to walk.
        /// </summary>
        public Cache(IRemoteDataProvider dataProvider)
        {
            _dataProvider = dataProvider;            
            _root = new Nodes.VirtualDirectories.RootDirectory(dataProvider, this);

            _forgettingThread = new Thread(ForgettingProc);
            _forgettingThread.Name = "ForgettingThread";
            _forgettingThread.IsBackground = true;
            _forgettingThread.Priority = ThreadPriority.BelowNormal;
            _forgettingThread.Start();
        }

        #region public methods

        /// <summary>
        /// Hands out ids under a lock of its own, separate from the tree lock. checked() makes the
        /// increment past UInt64.MaxValue throw instead of wrapping, so an id is never reused, and
        /// that failure is rethrown with a localised message.
        /// </summary>
        internal ulong NextInternalId
        {
            get
            {
                lock (_internalIdAssignmentLockObject)
                {
                    try
                    {
                        return checked(_lastInternalIdUsed++);
                    }
                    catch (OverflowException e)
                    {
                        throw new OverflowException(Language.Resource.FSE_OverflowException, e);
                    }
                }
            }
        }

        internal Nodes.VirtualDirectories.RootDirectory Root
        {
            get { return _root; }
        }

        /// <summary>
        /// One forgetting tick is about 5000 ms. An obsolete directory must stay for more than 180
        /// ticks, roughly fifteen minutes, before its children can be dropped.
        /// </summary>
        private const Int32 _forgettingProcIntervalInMiliseconds = 5000;
        private const Int32 _keepObsoleteAliveInForgettingProcCycles = 180;

        /// <summary>
        /// Tick counter advanced by the forgetting thread; ObsoleteSince stamps are compared
        /// against it.
        /// </summary>
        private Int32 _forgettingProcInternalTime;

        /// <summary>
        /// Marks the directory at the id path and every subdirectory below it, breadth first, as
        /// obsolete with the same current tick, so the whole subtree becomes eligible for
        /// forgetting at once. Paths that no longer resolve, and paths that end at a file, are
        /// ignored silently. Files are never queued, only InternalSubdirectories.
        /// </summary>
        public void MarkAsObsolete(InternalPath path)
        {
            Nodes.Directory foundDirectory;
            IFileSystemElement foundEntry;
            lock (_rootLock)
            {
                ElementType foundElementType;
                try
                {
                    foundEntry = GetElementByIdPath(path, out foundElementType);                    
                }
                catch (FileSystemElementNotFoundException)
                {
                    return;
                }

                if (foundElementType == ElementType.FileEntry)
                {
                    return;
                }

                foundDirectory = (Nodes.Directory)foundEntry;
                var waitingDirectories = new Queue<Nodes.Directory>();

                waitingDirectories.Enqueue(foundDirectory);
                while (waitingDirectories.Count > 0)
                {
                    Nodes.Directory current = waitingDirectories.Dequeue();
                    current.StatusInCache = Nodes.CachingStatus.Obsolete;
                    current.ObsoleteSince = _forgettingProcInternalTime;
                    // The child list is read under this directory's snapshot lock. The queue lets
                    // that lock be released before the children are processed.
                    lock (current.SnapshotLock)
                    {
                        foreach (IDirectory child in current.InternalSubdirectories)
                        {
                            waitingDirectories.Enqueue((Nodes.Directory)child);
                        }
                    }
                }
            }
        }

        #region marking publicly available methods as locked by cache using

        internal object CacheLockObject
        {
            get
            {
                return _rootLock;
            }
        }

        #endregion

        /// <summary>
        /// Turns a textual remote path into the ids of its segments below the root, creating nodes
        /// that are missing. Each segment is matched case-insensitively against subdirectories
        /// first, then files, so a directory wins over a file of the same name, and a file may only
        /// be the last segment. A segment "?N" selects an existing child by internal id N and is
        /// never created. Example: segments docs, ?17, a.txt give [id of docs, 17, id of a.txt].
        /// </summary>
        public InternalPath GetOrCreateFullInternalIdPath(IBardVisualRemotePath path)
        {
            String[] names = ((IBardPath)path).Split();

            lock (_rootLock)
            {
                Nodes.Directory parent = _root;

                var idPath = new List<UInt64>();

                for (int i = 0; i < names.Length; i++)
                {
                    // The parent's snapshot lock is held only for this segment. The next iteration
                    // locks the child found or created here.
                    lock (parent.SnapshotLock)
                    {
                        String name = names[i];
                        UInt64 internalId = 0;
                        bool theLast = i == names.Length - 1;

                        #region parsing name[safety issues]

                        // A "?" prefix replaces the name with an explicit id. Setting name to null
                        // makes PredicateOnFileSystemElement compare ids instead of names.
                        if (name[0] == SpecialDirectoryPrefix)
                        {
                            if (!UInt64.TryParse(name.Substring(1), out internalId))
                            {
                                throw new ArgumentException(C_AfterQuestionMarkNumberExpected);
                            }
                            name = null;
                        }

                        #endregion

                        ElementType fsElementType = ElementType.Invalid;
                        IFileSystemElement fsElement = null;

                        #region search

                        foreach (IDirectory b in parent.InternalSubdirectories)
                        {
                            if (PredicateOnFileSystemElement(b, name, internalId))
                            {
                                fsElement = b;
                                fsElementType = ElementType.DirectoryEntry;
                                break;
                            }
                        }

                        if (fsElement == null)
                        {
                            foreach (IFile f in parent.Files)
                            {
                                if (PredicateOnFileSystemElement(f, name, internalId))
                                {
                                    // A file in the middle of the path cannot have children, so
                                    // the whole path is rejected.
                                    if (!theLast)
                                    {
                                        throw new ArgumentException(C_FileAsNotLeaf);
                                    }

                                    fsElement = f;
                                    fsElementType = ElementType.FileEntry;
                                    break;
                                }
                            }
                        }

                        #endregion

                        #region create

                        Nodes.Directory nextParentDirectory = null;

                        if (fsElement == null)
                        {
                            // Explicit ids may only refer to existing nodes; nothing is created
                            // for them.
                            if (internalId != 0)
                            {
                                throw new ArgumentException(C_InvalidExplicitInternalId);
                            }

                            try
                            {
                                // CreateJointChild decides whether the new node is a file or a
                                // directory. The visitor then rejects a file that is not the last
                                // segment and captures a new directory as the next parent.
                                IFileSystemElement newChild = parent.CreateJointChild(name);

                                var visitor = new PathCreateVisitor(theLast, nextParentDirectory);
                                newChild.Accept(visitor); // patrz przeciazone Visit()
                                nextParentDirectory = (Nodes.Directory)visitor.NextParentDirectory;

                                fsElement = newChild;                        

                                idPath.Add(fsElement.InternalId);                        
                            }
                            catch (ArgumentException)
                            {
                                throw;
                            }
                        }
                        else
                        {
                            idPath.Add(fsElement.InternalId);
                            if (fsElementType == ElementType.DirectoryEntry)
                            {
                                nextParentDirectory = (Nodes.Directory)fsElement;
                                // Reaching a directory through a path revives it, and the
                                // forgetting pass skips directories that are not obsolete. Only
                                // this directory is revived, not its subtree, though each ancestor
                                // on the path is revived as it is passed.
                                if (nextParentDirectory.StatusInCache == Nodes.CachingStatus.Obsolete)
                                {
                                    nextParentDirectory.StatusInCache = Nodes.CachingStatus.NotObsolete;
                                }
                            }
                        }
                        parent = nextParentDirectory; // oczywiscie jezeli nie ma, to null
                        #endregion
                    }
                }

                // Ids are collected in walk order, and the root contributes none.
                return new InternalPath(idPath);
            }
        }


        #region public description var
        /// <summary>
        /// Resolves the path like GetElementByIdPath and turns a failed cast, meaning the path
        /// ended at a file, into FileSystemElementIsNotDirectory for the last id.
        /// </summary>
        public Nodes.Directory GetDirectoryByIdPath(InternalPath path)
        {
            try
            {
                return (Nodes.Directory)GetElementByIdPath(path);
            }
            catch (InvalidCastException e)
            {
                throw new FileSystemElementIsNotDirectory(path.Last, e);
            }
        }

        /// <summary>
        /// Mirror of GetDirectoryByIdPath: a result that is not an IBardFile raises
        /// FileSystemElementIsNotFile for the last id.
        /// </summary>
        public Nodes.IBardFile GetFileByIdPath(InternalPath path)
        {
            try
            {
                return (Nodes.IBardFile)GetElementByIdPath(path);
            }
            catch (InvalidCastException e)
            {
                throw new FileSystemElementIsNotFile(path.Last, e);
            }
        }

        public IFileSystemElement GetElementByIdPath(InternalPath path)
        {
            ElementType foundElementType;
            return GetElementByIdPath(path, out foundElementType);
        }

        /// <summary>
        /// Walks with a visitor that does nothing; the out value tells whether the path ended at a
        /// directory or a file.
        /// </summary>
        public IFileSystemElement GetElementByIdPath(InternalPath path, out ElementType foundElementType)
        {
            return WalkIdPath(path, e => { }, out foundElementType);
        }

        #endregion

        /// <summary>
        /// Builds the visible path by appending each node's name as the walk reaches it, skipping
        /// the root. For example, ids [7, 12] give the name of node 7 followed by the name of node
        /// 12. Resolution errors from the walk propagate unchanged.
        /// </summary>
        public IBardVisualRemotePath GetVisualPathByIdPath(InternalPath idPath)
        {
            IBardVisualRemotePath visualPath = new IBardVisualRemotePath();
            WalkIdPath(idPath, element =>
                                   {
                                       if (!(element is Nodes.VirtualDirectories.RootDirectory))
                                           visualPath = visualPath.Combine(element.Name);
                                   });

            return visualPath;
        }

        /// <summary>
        /// Collects every descendant of the root whose IsValid is true, depth first; the root
        /// itself is never included.
        /// </summary>
        public ICollection<Nodes.Directory> GetValidDirectories()
        {
            lock (_rootLock)
            {
                var validDirectories = new List<Nodes.Directory>();
                GetValidDirectories((Nodes.Directory) Root, validDirectories);
                return validDirectories;
            }
        }

        /// <summary>
        /// Only signals the forgetting thread, which leaves after its current wait or pass; the
        /// thread is not joined here.
        /// </summary>
        public void Terminate()
        {
            _forgettingProcEvent.Set();
        }

        #endregion

        #region private methods

        /// <summary>
        /// A non-null name alone decides the match, compared case-insensitively. Otherwise a
        /// non-zero id must be equal, and with neither given every element matches.
        /// </summary>
        private bool PredicateOnFileSystemElement(IFileSystemElement element, String name, UInt64 internalId)
        {
            if (name != null)
            {
                if (String.Compare(element.Name, name, true) == 0)
                    return true;
                else
                    return false;
            }

            if (internalId != 0)
            {
                if (element.InternalId == internalId)
                    return true;
                else
                    return false;
            }

            return true;
        }

        private IFileSystemElement WalkIdPath(InternalPath path, Action<IFileSystemElement> pathElementVisitor)
        {
            ElementType foundElementType;
            return WalkIdPath(path, pathElementVisitor, out foundElementType);
        }

        /// <summary>
        /// Follows the ids from the root. Each id must name a subdirectory of the current node,
        /// except the last, which may also name a file. The visitor sees the root and then every
        /// node reached, in order. Example: [7, 12] requires directory 7 under the root and then
        /// finds 12 as a directory or file inside 7. An empty path returns the root as a directory.
        /// </summary>
        private IFileSystemElement WalkIdPath(InternalPath path, Action<IFileSystemElement> pathElementVisitor, out ElementType foundElementType)
        {
            lock (_rootLock)
            {
                foundElementType = ElementType.DirectoryEntry;
                Nodes.Directory current = _root;

                pathElementVisitor(current);

                for (int i = 0; i < path.IdPath.Count; i++)
                {
                    UInt64 internalId = path.IdPath[i];
                    IDirectory foundNextLevel = current.Indexes.FindDirectoryByInternalId(internalId);

                    if (foundNextLevel != null)
                    {
                        current = (Nodes.Directory)foundNextLevel;
                        pathElementVisitor(current);
                    }
                    else
                    {
                        bool isLast = i == path.IdPath.Count - 1;
                        if (!isLast)
                        {
                            // A missing id before the end means a directory in the middle is gone.
                            // Files are not searched there because they cannot have children.
                            throw new FileSystemElementNotFoundException(C_DirectoryDoesntExist);
                        }

                        IFile foundFile = current.Indexes.FindFileByInternalId(internalId);

                        if (foundFile == null)
                        {
                            throw new FileSystemElementNotFoundException(C_FileOrDirectoryDoesntExist);
                        }
                        
                        pathElementVisitor(foundFile);
                        foundElementType = ElementType.FileEntry;

                        return foundFile;
                    }
                }

                return current;
            }
        }

        /// <summary>
        /// Recurses into every child, valid or not, so valid directories below an invalid one are
        /// still collected. Each parent's snapshot lock is held while its children are visited.
        /// </summary>
        private void GetValidDirectories(Nodes.Directory currentDirectory, List<Nodes.Directory> validDirectories)
        {
            lock (currentDirectory.SnapshotLock)
            {
                foreach (Nodes.Directory child in currentDirectory.InternalSubdirectories)
                {
                    if (child.IsValid)
                    {
                        validDirectories.Add(child);
                    }
                    GetValidDirectories(child, validDirectories);
                }
            }
        }

        /// <summary>
        /// Post-order pass that returns true only when this directory is obsolete, every
        /// subdirectory returned true, and more than 180 ticks have passed since marking. Example:
        /// marked at tick 10, it qualifies at tick 191, since 191 - 10 = 181. Any non-obsolete
        /// descendant keeps all its ancestors. A directory with no subdirectories counts as having
        /// all children obsolete. Children are handled first, so a subtree marked together clears
        /// from the bottom up in one pass.
        /// </summary>
        private bool ForgetSubdirectoriesIfObsolete(Nodes.Directory parentDirectory)
        {
            lock (parentDirectory.SnapshotLock)
            {
                bool allChildrenAreObsolete = true;
                foreach (Nodes.Directory child in parentDirectory.InternalSubdirectories)
                {
                    if (!ForgetSubdirectoriesIfObsolete(child))
                    {
                        allChildrenAreObsolete = false;
                    }
                }

                if (parentDirectory.StatusInCache == Nodes.CachingStatus.Obsolete)
                {
                    if (allChildrenAreObsolete &&
                        _forgettingProcInternalTime - parentDirectory.ObsoleteSince > _keepObsoleteAliveInForgettingProcCycles)
                    {
                        parentDirectory.ForgetChildrenIfStillObsolete();
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Runs until Terminate sets the event. Each five-second timeout advances the tick and runs
        /// one forgetting pass over the whole tree under the root lock.
        /// </summary>
        private void ForgettingProc()
        {
            while (!_forgettingProcEvent.WaitOne(_forgettingProcIntervalInMiliseconds, false))
            {
                // The tick advances outside the root lock, so it is incremented atomically.
                Interlocked.Increment(ref _forgettingProcInternalTime);
                lock (_rootLock)
                {
                    ForgetSubdirectoriesIfObsolete(_root);
                }                
            }
        }
        #endregion

        #region private classes

        /// <summary>
        /// Double-dispatch helper for a newly created child. A file is accepted only as the last
        /// segment, and a directory is recorded as the parent for the next segment. Without a
        /// directory visit, NextParentDirectory keeps the value passed to the constructor.
        /// </summary>
        private class PathCreateVisitor : IFileSystemElementVisitor
        {
            private bool _isLast;
            private IDirectory _nextParentDirectory;

            public PathCreateVisitor(bool lastSegment, IDirectory nextParentDirectory)
            {
                _isLast = lastSegment;
                _nextParentDirectory = nextParentDirectory;
            }

            public void Visit(IFile file)
            {
                if (!_isLast)
                {
                    throw new ArgumentException(C_FileAsNotLeaf);
                }
            }

            public void Visit(IDirectory directory)
            {
                _nextParentDirectory = directory;
            }

            public IDirectory NextParentDirectory
            {
                get { return _nextParentDirectory; }
            }
        }
        #endregion
    }
}
