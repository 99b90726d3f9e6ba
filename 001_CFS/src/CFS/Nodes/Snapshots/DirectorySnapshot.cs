using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using CFS.Nodes.Snapshots;
using CFS.Descriptors;


namespace CFS.Nodes.Snapshots
{
    /// <summary>
    /// A snapshot of a directory.
    /// </summary>
    [Serializable]
    internal sealed class DirectorySnapshot : FileElementSnapshot, IDirectory
    {

        private readonly DateTime? _lastChildRemovalDate;

        private readonly List<IFile> _files;               //We store snapshot for files...
        private readonly List<IDirectory> _directories;    //...and directories because we want to support the copying case.
        private readonly bool _isSpecialType;


        /// <summary>
        /// Primary constructor.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="includeVisibleChildrenOnly"></param>
        /// <exception cref="ArgumentNullException"></exception>
        internal DirectorySnapshot(CachedDirectoryNode element, Boolean includeVisibleChildrenOnly)
            : base(element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            this._lastChildRemovalDate = element.LastChildRemovalDate;
            this._isSpecialType = element.IsSpecialType;
            // Child directories are snapshotted with false, so grandchildren are never included
            // and recursion stops after one level.
            if (includeVisibleChildrenOnly)
            {
                this._files = new List<IFile>(element.Files.Count);
                this._directories = new List<IDirectory>(element.Subdirectories.Count);
                foreach (IFile fl in element.Files)
                {
                    this._files.Add(new FileSnapshot(fl));
                }
                foreach (IDirectory dr in element.Subdirectories)
                {
                    // The "as" cast turns a non-CachedDirectoryNode child into null, which makes
                    // the nested constructor throw ArgumentNullException.
                    this._directories.Add(new DirectorySnapshot(dr as CachedDirectoryNode, false));
                }
            }
            else
            {
                // Capacity 0 keeps the lists non-null, so lookups and Files/Subdirectories work
                // without null checks.
                this._files = new List<IFile>(0);               //We want them to be always present, but empty...                                                  
                this._directories = new List<IDirectory>(0);    //...when we do not want to include them in the snapshot.
            }
        }


        /// <summary>
        /// True if this element describes a special type (typically the virtual % directory), false otherwise.
        /// </summary>
        public bool IsSpecialType
        {
            get { return this._isSpecialType; }
        }


        /// <summary>
        /// The collection of files this directory is containing, if it was requested.
        /// </summary>
        public IList<IFile> Files
        {
            get { return this._files; }
        }


        /// <summary>
        /// The collection of subdirectories this directory is containing, if it was requested.
        /// </summary>
        public IList<IDirectory> Subdirectories
        {
            get { return this._directories; }
        }


        /// <summary>
        /// The last child removal date of the snapshotted directory.
        /// </summary>
        public DateTime? LastChildRemovalDate
        {
            get { return this._lastChildRemovalDate; }
        }


        /// <summary>
        /// Indexer based on child name. Made for compatibility with the interface.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public IFileSystemElement GetChildIfExists(string fileName)
        {
            // Case-insensitive under the current culture, so "A.txt" and "a.TXT" count as the same
            // child.
            return this.GetChildIfExists(prvArg => prvArg.Name.Equals(fileName, StringComparison.CurrentCultureIgnoreCase));
        }


        /// <summary>
        /// Indexer based on id. Made for compatibility with the interface.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IFileSystemElement GetChildIfExists(ulong id)
        {
            return this.GetChildIfExists(prvArg => prvArg.InternalId == id);
        }


        /// <summary>
        /// Auxiliary method for name and ID.
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        private IFileSystemElement GetChildIfExists(Predicate<IFileSystemElement> predicate)
        {
            IFileSystemElement searchedElement;
            searchedElement = null;
            // Directories are searched before files, so on a name or id clash the directory wins.
            searchedElement = this._directories.Find(prvArg => predicate(prvArg));
            if (searchedElement != null)
            {
                return searchedElement;
            }
            searchedElement = this._files.Find(prvArg => predicate(prvArg));
            return searchedElement;
        }


        /// <summary>
        /// Creates a new name that is guaranteed not to exist in this collection.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string CreateNewFileName(string name)
        {
            // Tries suffix 0, 1, 2... until no child matches; e.g. "doc.txt" gives "doc.-0.txt"
            // first, as ChangeExtension swaps the ".txt" extension for "-0.txt". The loop ends as
            // soon as a free name is found.
            Int32 indexer;
            string proposed;
            indexer = 0;
            do
            {
                proposed = Path.ChangeExtension(name, "-" + indexer + Path.GetExtension(name));
                indexer++;
            }
            while (this.GetChildIfExists(proposed) != null);
            return proposed;
        }


        /// <summary>
        /// Returns the descriptor equivalent to this snapshot.
        /// </summary>
        /// <returns></returns>
        public IElementDescriptor GetDescriptor()
        {
            return new DirectoryDescriptor(this);
        }


        /// <summary>
        /// Standard accept method
        /// </summary>
        /// <param name="visitor"></param>
        public void Accept(IFileSystemElementVisitor visitor)
        {
            visitor.Visit((IDirectory)this);
        }
    }
}
