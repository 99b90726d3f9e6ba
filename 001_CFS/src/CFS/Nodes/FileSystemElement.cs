/*
 * Base for cache tree nodes. It wraps the remote file data record and adds a cache-assigned
 * internal id, a parent link and an id path built from the parent's path plus its own id. Most
 * properties read straight through to the remote data and turn sentinel values into null: a
 * database id of 0, an unspecified parent and DateTime.MinValue dates. Subclasses supply Accept
 * for visitors and may override sharing and path building, which otherwise recurse up the parent
 * chain.
 */
namespace CFS.Nodes
{
    using System;
    using System.Diagnostics;
    using System.IO;
    #region usings
    using RalvoRix.Paths;
    using JalraNia.FunctionalSubsystems.CachedFileSystem;
    using JalraNia.FunctionalSubsystems.Crypt;
    using JalraNia.RemoteCommunication;
    #endregion

    /// <summary>
    /// Identity, meaning internal id, parent and id path, is fixed at construction; only the remote
    /// data can be replaced later.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    internal abstract class FileSystemElement : IFileSystemElement
    {
        /// <summary>
        /// Sentinel for "no date" in the remote data; the three date properties map it to null.
        /// </summary>
        internal static readonly DateTime NullDateTimeValue = DateTime.MinValue;

        #region private fields

        private IRemoteFileData _fileInfo;
        private readonly UInt64 _internalId;
        private readonly Directory _parent;
        private readonly InternalPath _path;

        #region protected fields
        protected readonly Cache _cache;
        #endregion
        #endregion

        public abstract void Accept(IFileSystemElementVisitor visitor);

        #region internal props

        internal InternalPath Path
        {
            get { return _path; }
        }

        #endregion

        internal IRemoteFileData FileInfo
        {
            get { return _fileInfo; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("FileInfo_value");
                _fileInfo = value;
            }
        }

        /// <summary>
        /// Draws a fresh id from the cache; the other constructor takes an explicit id.
        /// </summary>
        protected FileSystemElement(Cache cache, Directory parent, IRemoteFileData fileInfo)
            : this(cache, cache.NextInternalId, parent, fileInfo)
        { }

        protected FileSystemElement(Cache cache, UInt64 internalId, Directory parent, IRemoteFileData fileInfo)
        {
            _internalId = internalId;            
            _parent = parent;            
            _fileInfo = fileInfo;
            _cache = cache;

            // A node without a parent gets an empty id path. Otherwise it gets the parent's path
            // extended by its own id, which needs the parent's Path to be set first, so Path
            // matches the id sequence Cache.WalkIdPath follows.
            if (parent == null)
            {
                _path = new InternalPath();
            }
            else
            {
                _path = new InternalPath(parent.Path, _internalId);
            }
        }

        public UInt64 InternalId
        {
            get { return _internalId; }
        }

        public UInt64 InternalParentId
        {
            get 
            { 
                if(_parent == null) 
                    return 0; 
                return _parent.InternalId; 
            }
        }

        public Int64? DatabaseId
        {
            get
            {
                if (_fileInfo.Id == 0)
                {
                    return null;
                }
                else
                {
                    return _fileInfo.Id;
                }
            }
        }

        public String Name
        {
            get { return _fileInfo.Name; }
        }

        public Int64? DatabaseParentId
        {
            get 
            {
                if (_fileInfo.IsParentSpecified == false)
                    return null;
                else
                    return _fileInfo.ParentId; 
            }
        }
        
        public FileAttributes Attributes
        {
            get { return _fileInfo.Attributes; }
        }
        
        public Boolean HasParentInDatabase
        {
            get { return DatabaseParentId != null; }
        }

        /// <summary>
        /// An element is virtual when its remote data carries no database id, that is Id 0.
        /// </summary>
        public Boolean IsVirtualElement
        {
            get { return DatabaseId == null; }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||. So this is true when the parent exists and has
        /// DirectorySynchronized set, or when the element's own data marks it as a synchronization
        /// root or as synchronized.
        /// </summary>
        public Boolean IsSynchronized
        {
            get
            {
                return _parent != null && _parent.DirectorySynchronized ||
                       _fileInfo.IsSynchronizationRoot ||
                       _fileInfo.IsSynchronized;
            }
        }

        public DateTime? AdditionDate
        {
            get
            {
                if (_fileInfo.AdditionDate == NullDateTimeValue)
                {
                    return null;
                }
                else
                {
                    return _fileInfo.AdditionDate;
                }
            }
        }

        public DateTime? LastModificationDate
        {
            get
            {
                if (_fileInfo.LastModificationDate == NullDateTimeValue)
                {
                    return null;
                }
                else
                {
                    return _fileInfo.LastModificationDate;
                }
            }
        }

        public DateTime? LocalModificationDate 
        {
            get
            {
                if (_fileInfo.LocalModificationDate == NullDateTimeValue)
                {
                    return null;
                }
                else
                {
                    return _fileInfo.LocalModificationDate;
                }
            }
        }

        public Boolean HasWritePrivilege
        {
            get { return _fileInfo.HasWritePrivilege; }
        }

        public Boolean IsSharingRoot
        {
            get { return _fileInfo.IsSharingRoot; }
        }

        /// <summary>
        /// Always throws NotSupportedException for cache nodes.
        /// </summary>
        public IElementDescriptor GetDescriptor()
        {
            throw new NotSupportedException("Zwracanie deskryptorow odbywac sie ma WYLACZNIE w snapshotach, bo tylko snapshoty wychodza na zewnatrz");
        }

        public EncryptionType Encryption
        {
            get { return _fileInfo.Encryption; }
        }

        public Boolean IsVersioned
        {
            get { return _fileInfo.IsVersioned; }
        }

        /// <summary>
        /// Walks up the parent chain. It is true when the parent is one of the two sharing virtual
        /// directories or is itself a shared-with-me element. Example: a file in a folder under
        /// UsersSharingWithMeDirectory is true, because the folder's parent matches. A node without
        /// a parent is false.
        /// </summary>
        public virtual Boolean IsSharedWithMeElement
        {
            get
            {
                if (_parent == null)
                    return false;

                return (_parent is Nodes.VirtualDirectories.UsersSharingWithMeDirectory ||
                        _parent is Nodes.VirtualDirectories.FilesSharedByUserDirectory ||
                        _parent.IsSharedWithMeElement);
            }
        }

        /// <summary>
        /// Recursively builds the parent's path first, so names are combined from the top of the
        /// chain down to this element's name.
        /// </summary>
        public virtual IBardVisualRemotePath BuildPath()
        {
            return _parent.BuildPath().Combine(Name);
        }
    }
}
