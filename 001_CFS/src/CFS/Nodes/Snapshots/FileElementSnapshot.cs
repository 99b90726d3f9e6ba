using System;
using System.IO;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using CFS.Nodes.Snapshots;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;

namespace CFS.Nodes.Snapshots
{

    /// <summary>
    /// Base snapshot class for files and directories.
    /// </summary>
    [Serializable]
    internal class FileElementSnapshot
    {

        private readonly string _name;
        private readonly ulong _internalId;
        private readonly ulong _internalParentId;
        private readonly long? _id;
        private readonly long? _parentId;

        private readonly FileAttributes _attributes;
        private readonly bool _isSynchronized;
        private readonly DateTime? _additionDate;

        private readonly DateTime? _lastModificationDate;
        private readonly DateTime? _localModificationDate;

        private readonly bool _hasWritePrivilege;

        private readonly bool _isSharingRoot;

        private readonly bool _hasDatabaseParentId;

        private readonly EncryptionType _encryption;

        private readonly bool _isVersioned;
        private readonly bool _isSharedWithMeElement;
        /// <summary>
        /// Not readonly, unlike the other fields, though nothing shown writes it after
        /// construction.
        /// </summary>
        private long _revision;

        private bool _isVisible;

        private readonly string _internalName;
        private readonly ISharingInfo _sharedBy;
        private readonly ISharedTo _sharedTo;
        private readonly ISharedByLink _sharedByLink;
        private readonly SpecialFileType _fileType;


        /// <summary>
        /// Primary constructor, to be called from inside the assembly only.
        /// </summary>
        /// <param name="element"></param>
        /// <exception cref="ArgumentNullException"></exception>
        internal FileElementSnapshot(IFileSystemElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            this._name = element.Name;

            this._internalId = element.InternalId;
            this._internalParentId = element.InternalParentId;
            this._id = element.DatabaseId;
            this._parentId = element.DatabaseParentId;

            this._attributes = element.Attributes;
            this._isSynchronized = element.IsSynchronized;
            this._additionDate = element.AdditionDate;

            this._lastModificationDate = element.LastModificationDate;
            this._localModificationDate = element.LocalModificationDate;

            this._hasWritePrivilege = element.HasWritePrivilege;


            this._isSharingRoot = element.IsSharingRoot;

            this._hasDatabaseParentId = element.HasParentInDatabase;

            this._encryption = element.Encryption;

            this._isVersioned = element.IsVersioned;
            this._isSharedWithMeElement = element.IsSharedWithMeElement;
            this._revision = element.Revision;
            this._isVisible = element.IsVisible;
            this._internalName = element.InternalName;
            this._sharedBy = element.SharedBy;
            this._sharedTo = element.SharedTo;
            this._sharedByLink = element.SharedByLink;
            this._fileType = element.FileType;
        }


        /// <summary>
        /// Returns the InternalId of the reference.
        /// </summary>
        public ulong InternalId
        {
            get { return this._internalId; }
        }


        /// <summary>
        /// Returns the InternalParentId of the reference.
        /// </summary>
        public ulong InternalParentId
        {
            get { return this._internalParentId; }
        }


        /// <summary>
        /// Returns the unique, persistent Id of the element, if it has one. It will be null when it has not been synchronized yet.
        /// </summary>
        public long? DatabaseId
        {
            get { return this._id; }
        }


        /// <summary>
        /// True if this element has no DatabaseId.
        /// </summary>
        public bool IsVirtualElement
        {
            // Derived from DatabaseId instead of being stored, so it always agrees with that
            // field.
            get { return !this.DatabaseId.HasValue; }
        }


        /// <summary>
        /// Returns the UI name of the reference.
        /// </summary>
        public string Name
        {
            get { return this._name; }
        }


        /// <summary>
        /// Returns the unique, persistent Id which have its parent directory, or null if not synchronized yet.
        /// </summary>
        public long? DatabaseParentId
        {
            get { return this._parentId; }
        }


        /// <summary>
        /// Returns true if the element has a parent associated with a non-null Id.
        /// </summary>
        public bool HasParentInDatabase
        {
            get { return this._hasDatabaseParentId; }
        }


        /// <summary>
        /// Returns the file attributes of this element.
        /// </summary>
        public FileAttributes Attributes
        {
            get { return this._attributes; }
        }


        /// <summary>
        /// True if this element is synchronized with the database as regards its attributes (but not its revision, nor Id).
        /// </summary>
        public bool IsSynchronized
        {
            get { return this._isSynchronized; }
        }


        /// <summary>
        /// True if this element has known addition date-time, false otherwise. Such date-time is not to be taken seriously, as it may be approximated, and is provided for information only.
        /// </summary>
        public DateTime? AdditionDate
        {
            get { return this._additionDate; }
        }


        /// <summary>
        /// True if this element has known last modification date-time, false otherwise. Such date-time is not to be taken seriously, as it may be approximated, and is provided for information only.
        /// </summary>
        public DateTime? LastModificationDate
        {
            get { return this._lastModificationDate; }
        }


        /// <summary>
        /// Similar to LastModificationDate, but representing the last time this element has been modified on disk.
        /// </summary>
        public DateTime? LocalModificationDate
        {
            get { return this._localModificationDate; }
        }


        /// <summary>
        /// True if the local user has a writing privilege.
        /// </summary>
        public bool HasWritePrivilege
        {
            get { return this._hasWritePrivilege; }
        }


        /// <summary>
        /// True if this element is actually shared with contacts.
        /// </summary>
        public bool IsSharingRoot
        {
            get { return this._isSharingRoot; }
        }


        /// <summary>
        /// Returns the encryption settings.
        /// </summary>
        public EncryptionType Encryption
        {
            get { return this._encryption; }
        }


        /// <summary>
        /// True if this element is versioned, false if it is just a normal element.
        /// </summary>
        public bool IsVersioned
        {
            get { return this._isVersioned; }
        }


        /// <summary>
        /// True if this element is the shared-with-me directory.
        /// </summary>
        public bool IsSharedWithMeElement
        {
            get { return this._isSharedWithMeElement; }
        }


        /// <summary>
        /// è la revisione attuale
        /// </summary>
        public long Revision
        {
            get { return this._revision; }
        }


        /// <summary>
        /// Returns the IsVisible flag. Note that in case of a directory this flag has a recursive meaning involving the children.
        /// </summary>
        public virtual bool IsVisible
        {
            get { return this._isVisible; }
        }


        public string InternalName
        {
            get { return this._internalName; }
        }


        public ISharingInfo SharedBy
        {
            get { return this._sharedBy; }
        }


        public ISharedTo SharedTo
        {
            get { return this._sharedTo; }
        }


        public ISharedByLink SharedByLink
        {
            get { return this._sharedByLink; }
        }


        public SpecialFileType FileType
        {
            get { return this._fileType; }
        }


        /// <summary>
        /// The path of this element in the given parent directory.
        /// </summary>
        public IBardVisualRemotePath Combine(IBardVisualRemotePath parentDirectory)
        {
            return parentDirectory.Combine(this._name);
        }
    }
}
