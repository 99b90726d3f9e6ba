/*
 * Holds the cached state of one remote directory: its child files and subdirectories, kept in
 * lists mirrored by id indexes, plus its last refresh time and caching status. Refresh calls the
 * subclass's UpdateContents, which fetches server data and applies it through
 * MergeIBardFilesAndDirectories and the Add/Remove helpers. Refresh then stamps the refresh time
 * and marks the node Valid, unless the node was made Obsolete in the meantime. Two locks are
 * shared with subclasses and snapshots: _snapshotLock guards the child lists and
 * _shallowSnapshotLock guards the node's own fields. Wherever both are held, _snapshotLock is
 * taken first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CFS.Exceptions;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication;
using JalraNia.Utils;

namespace CFS.Nodes
{
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    internal abstract class Directory : FileSystemElement, IDirectory
    {
        /// <summary>
        /// Sentinel for nodes that never need refreshing. IsRefreshAllowed returns false for it,
        /// and because the LastRefreshTime setter rejects earlier values, a node set to it stays
        /// there.
        /// </summary>
        internal static readonly DateTime RefreshNotRequiredDateTime = DateTime.MaxValue; 

        #region Protected variables

        /// <summary>
        /// Held while child lists change or while a snapshot including children is taken; always
        /// acquired outside _shallowSnapshotLock when both are needed.
        /// </summary>
        protected object _snapshotLock = new object();
        /// <summary>
        /// Guards the node's own fields, such as caching status and FileInfo; the snapshot variant
        /// without children takes only this lock.
        /// </summary>
        protected object _shallowSnapshotLock = new object();

        #endregion

        #region Private variables

        private IRemoteDataProvider _dataProvider;

        private DateTime _lastRefreshTime;
        private int _obsoleteSince;
        private List<IDirectory> _subdirectories;
        private List<IFile> _files;
        private readonly DirectoryIndexes _indexes;
        private bool _directorySynchronized;

        #endregion

        /// <summary>
        /// Backing field of StatusInCache; the property reads and writes it under
        /// _shallowSnapshotLock, and subclasses may override that property.
        /// </summary>
        protected CachingStatus _cachingStatus;

        protected Directory(IRemoteDataProvider dataProvider,
                            Cache cache,
                            Directory parent,
                            IRemoteFileData directoryInfo)
            : base(cache, parent, directoryInfo)
        {
            Init(dataProvider);
            _indexes = new DirectoryIndexes(this);
        }

        protected Directory(IRemoteDataProvider dataProvider,
                                Cache cache,
                                ulong internalId,
                                Directory parent,
                                IRemoteFileData directoryInfo)
            : base(cache, internalId, parent, directoryInfo)
        {
            Init(dataProvider);
            _indexes = new DirectoryIndexes(this);
        }

        #region Public methods

        public IList<IFile> Files { get { return InternalFiles; } }

        public IList<IDirectory> Subdirectories { get { return InternalSubdirectories; } }

        /// <summary>
        /// Both overloads always throw NotSupportedException, so a live Directory cannot be used to
        /// look up a child by name or id.
        /// </summary>
        public IFileSystemElement GetChildIfExists(string elementName)
        {
            throw new NotSupportedException("Zaimplementowane w klasie DirectorySnapshot");
        }

        public IFileSystemElement GetChildIfExists(ulong internalId)
        {
            throw new NotSupportedException("Zaimplementowane w klasie DirectorySnapshot");
        }

        #endregion

        /// <summary>
        /// Read through FileInfo, so it changes whenever FileInfo is replaced, as
        /// IBardDirectory.UpdateContents does on each refresh.
        /// </summary>
        public DateTime? LastChildRemovalDate { get { return FileInfo.LastChildRemovalDate; } }

        /// <summary>
        /// Creates a new file name (without its full path) based on given parameter. Additional digits are added if such name already exists in directory.
        /// </summary>
        /// <param name="fileName">Desired file name (with ext.)</param>
        /// <returns>Name of a non-existing file in directory. May differ from desired name - see the method's description.</returns>
        public string CreateNewFileName(string fileName)
        {
            int i = 0;
            string newName;

            // GetChildIfExists throws NotSupportedException on this class, so the server is asked
            // for each proposed name, as CachedDirectoryNode does.
            do
            {
                // For fileName "report.txt", i = 0 gives "report.old0.txt", then "report.old1.txt"
                // and so on; a name without an extension gets "name.old0". The suffix is always
                // added, even when fileName itself is free. DatabaseId.Value throws if the
                // directory has no database id.
                newName = Path.ChangeExtension(fileName, ".old" + i + Path.GetExtension(fileName));
                i++;
            } while (DataProvider.GetChild(DatabaseId.Value, newName, false) != null);

            return newName;
        }

        #region Internal methods

        internal object SnapshotLock { get { return _snapshotLock; } }
        internal DirectoryIndexes Indexes { get { return _indexes; } }

        /// <summary>
        /// Each Add/Remove helper changes the list and the index together, so Files, Subdirectories
        /// and the id lookups stay in step. The list is changed first, so an index failure such as
        /// a duplicate key leaves the element in the list only.
        /// </summary>
        internal void AddDirectoryInternal(IDirectory directory)
        {
            InternalSubdirectories.Add(directory);
            Indexes.AddDirectory(directory);
        }

        internal void AddFileInternal(IFile file)
        {
            _files.Add(file);
            Indexes.AddFile(file);
        }

        internal void RemoveDirectoryInternal(IDirectory directory)
        {
            _subdirectories.Remove(directory);
            Indexes.RemoveDirectory(directory);
        }

        internal void RemoveFileInternal(IFile file)
        {
            _files.Remove(file);
            Indexes.RemoveFile(file);
        }

        #endregion

        #region IDirectory

        /// <summary>
        /// These return the live lists, and Files and Subdirectories return them too, so changes
        /// made directly through them are not reflected in Indexes.
        /// </summary>
        internal List<IDirectory> InternalSubdirectories { get { return _subdirectories; } }
        internal List<IFile> InternalFiles { get { return _files; } }

        public DateTime LastRefreshTime
        {
            get { return _lastRefreshTime; }
            set
            {
                // Only moves forward: an equal or later time is stored, and an earlier one throws
                // ArgumentException. Init sets MinValue on the field directly, bypassing this
                // check.
                if (value >= _lastRefreshTime)
                {
                    _lastRefreshTime = value;
                }
                else
                {
                    throw new ArgumentException("value");
                }
            }
        }

        public bool DirectorySynchronized
        {
            get { return _directorySynchronized; }
            protected set { _directorySynchronized = value; }
        }

        public bool IsRefreshAllowed(TimeSpan minIntervalBetweenRefreshes)
        {
            // The sentinel check comes first and short-circuits, which also avoids adding a
            // TimeSpan to DateTime.MaxValue, an operation that would throw. Example: a last
            // refresh at T with a 30 s interval allows the next refresh from T+30 s. A
            // never-refreshed node (MinValue) is allowed at once.
            return LastRefreshTime != RefreshNotRequiredDateTime &&
                   LastRefreshTime + minIntervalBetweenRefreshes <= DateTime.Now;
        }

        /// <summary>
        /// Data validity in cache. This class describes the data of the element.
        /// </summary>
        public bool IsValid
        {
            get { return StatusInCache == CachingStatus.Valid; }
        }

        /// <summary>
        /// Informs for which number in a row of updates last obsoleting occured.
        /// Used in multithreaded concurrency so that update notification can be handled in concurrent mode
        /// </summary>
        internal int ObsoleteSince
        {
            get { return _obsoleteSince; }
            set { _obsoleteSince = value; }
        }

        /// <summary>
        /// Virtual so that IBardDirectory can add a side effect on set; both accessors lock, so
        /// readers see a whole value while Refresh and UpdateContents change it.
        /// </summary>
        public virtual CachingStatus StatusInCache
        {
            get
            {
                lock (_shallowSnapshotLock)
                {
                    return _cachingStatus;
                }
            }
            set
            {
                lock (_shallowSnapshotLock)
                {
                    _cachingStatus = value;
                }
            }
        }

        protected IRemoteDataProvider DataProvider
        {
            get { return _dataProvider; }
        }

        /// <summary>
        /// Shared by both constructors. It sets up empty child lists and sets LastRefreshTime to
        /// MinValue so the first refresh is allowed. It sets the status to NotObsolete, which does
        /// not become Valid until a Refresh succeeds.
        /// </summary>
        private void Init(IRemoteDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
            _subdirectories = new List<IDirectory>();
            _files = new List<IFile>();
            _lastRefreshTime = DateTime.MinValue;
            ObsoleteSince = 0;
            _cachingStatus = CachingStatus.NotObsolete;
        }

        #endregion

        #region Private methods

        private bool CheckWhetherChanged(IRemoteFileData oldElement, IRemoteFileData newElement)
        {
            // Only the name is compared. The caller still copies other changed fields into
            // FileInfo, but does not report them as a change.
            if (!oldElement.Name.Equals(newElement.Name))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Merges server entries into the children by database id: unknown ids become new
        /// IBardDirectory or IBardFile nodes, and known ones get their FileInfo replaced. Returns
        /// true if a node was added or renamed, and false for an empty collection. Children missing
        /// from newChildren are not removed here; subclasses handle that in their RemoveDeleted.
        /// </summary>
        protected bool MergeIBardFilesAndDirectories(ICollection<IRemoteFileData> newChildren)
        {
            bool somethingChanged = false;

            foreach (var child in newChildren)
            {
                if (child.IsFolder)
                {
                    long idDir = child.Id;
                    // The cast throws InvalidCastException if this id is indexed to an element
                    // that is not an IDirectory.
                    var directory = (IDirectory)Indexes.FindElementByDatabaseId(idDir);

                    if (directory == null)
                    {
                        // New subdirectories inherit this node's IsSharedWithMeElement flag.
                        IBardDirectory iBardDir = new IBardDirectory(DataProvider, _cache, this, child, IsSharedWithMeElement);
                        AddDirectoryInternal(iBardDir);

                        somethingChanged = true;
                    }
                    else
                    {
                        IBardDirectory iBardDir = (IBardDirectory)directory;

                        if (CheckWhetherChanged(iBardDir.FileInfo, child))
                        {
                            somethingChanged = true;
                        }

                        // FileInfo is replaced even when CheckWhetherChanged reports nothing, so
                        // fields other than the name still update.
                        iBardDir.FileInfo = child;
                    }
                }
                else
                {
                    long idFile = child.Id;
                    var file = (IFile)Indexes.FindElementByDatabaseId(idFile);

                    if (file == null)
                    {
                        IBardFile iBardFile = new IBardFile(_cache, this, child);
                        AddFileInternal(iBardFile);

                        somethingChanged = true;
                    }
                    else
                    {
                        IBardFile iBardFile = file as IBardFile;

                        if (CheckWhetherChanged(iBardFile.FileInfo, child))
                        {
                            somethingChanged = true;
                        }

                        iBardFile.FileInfo = child;
                    }
                }
            }

            return somethingChanged;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Checks whether children are changed and whether the values of fields of directory itself have been changed
        /// </summary>
        /// <returns>true if change in cached data occured, false otherwise</returns>
        public virtual bool Refresh()
        {
            bool somethingChanged;

            try
            {
                // UpdateContents runs outside the locks taken below, and each implementation does
                // its own locking.
                somethingChanged = UpdateContents();
                lock (_snapshotLock)
                {
                    lock (_shallowSnapshotLock)
                    {
                        LastRefreshTime = DateTime.Now;

                        // A concurrent notification may have marked the node Obsolete during
                        // UpdateContents; that status is kept rather than being overwritten by
                        // Valid.
                        if (StatusInCache != CachingStatus.Obsolete)
                        {
                            StatusInCache = CachingStatus.Valid;
                        }
                    }
                }
                return somethingChanged;
            }
            catch (RefreshAbortedException)
            {
                StatusInCache = CachingStatus.Obsolete;
                /* Caller should call ForgetChildrenIfStillObsolete() via "try{} finally{}" construction.
                 * ForgetChildrenIfStillObsolete() will not take place because directory may be already refreshed 
                 * and status reported 'before update' may be obsolete.
                 */
                return false;
            }
            catch
            {
                // Any other exception propagates, leaving the status and refresh time unchanged.
                throw;
            }
        }

        public override void Accept(IFileSystemElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Handles the case where Refresh was aborted with RefreshAbortedException. Only if the
        /// node is still Obsolete are the lists and indexes emptied and the status reset to
        /// NotObsolete. In IBardDirectory, that reset also makes the next refresh list all children
        /// again.
        /// </summary>
        public void ForgetChildrenIfStillObsolete()
        {
            lock (_snapshotLock)
            {
                if (StatusInCache == CachingStatus.Obsolete)
                {
                    _files.Clear();
                    _subdirectories.Clear();
                    StatusInCache = CachingStatus.NotObsolete;
                    Indexes.ClearIndexes();
                }
            }
        }

        #endregion

        /// <summary>
        /// Takes both locks in the usual order, so the snapshot sees children and the node's own
        /// fields as they were at one moment.
        /// </summary>
        public IDirectory CreateSnapshot()
        {
            lock (_snapshotLock)
            {
                lock (_shallowSnapshotLock)
                {
                    return new Snapshots.DirectorySnapshot(this, true);
                }
            }
        }

        public IDirectory CreateSnapshotExcludingChildren()
        {
            lock (_shallowSnapshotLock)
            {
                return new Snapshots.DirectorySnapshot(this, false);
            }
        }

        /// <summary>
        /// Each directory kind fetches its server data here, updates the children and returns
        /// whether anything changed. It may throw RefreshAbortedException, which Refresh handles.
        /// </summary>
        protected abstract bool UpdateContents();

        /// <summary>
        /// Implementations fetch one named child from the server and add it to this directory's
        /// children.
        /// </summary>
        public abstract FileSystemElement CreateJointChild(string name);
    }
}
