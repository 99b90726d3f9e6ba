using System;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using CFS.Nodes.Snapshots;
using CFS.Descriptors;

namespace CFS.Nodes.Snapshots
{


    /// <summary>
    /// File internal snapshot
    /// </summary>
    [Serializable]
    internal sealed class FileSnapshot : FileElementSnapshot, IFile
    {


        private readonly long _size;
        private readonly bool _isDamaged;

        /// <summary>
        /// Primary constructor. Takes a file as reference.
        /// </summary>
        /// <param name="file"></param>
        internal FileSnapshot(IFile file)
            : base(file)
        {
            this._size = file.Size;
            this._isDamaged = file.IsDamaged;
        }


        /// <summary>
        /// Returns the size in bytes.
        /// </summary>
        public long Size
        {
            get { return this._size; }
        }


        /// <summary>
        /// Returns the IsDamaged flag.
        /// </summary>
        public bool IsDamaged
        {
            get { return this._isDamaged; }
        }


        /// <summary>
        /// Returns the descriptor in snapshot form.
        /// </summary>
        /// <returns></returns>
        public IElementDescriptor GetDescriptor()
        {
            return new FileDescriptor(this);
        }


        /// <summary>
        /// Standard accept method.
        /// </summary>
        /// <param name="visitor"></param>
        public void Accept(IFileSystemElementVisitor visitor)
        {
            visitor.Visit((IFile)this);
        }
    }
}
