/*
 * Common base for the directory and file descriptors, exposing one cached element through
 * IElementDescriptor. The shared properties read straight from the wrapped element on each access.
 * Subclasses supply the size, download, damage and special-folder answers.
 */
using System;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace CFS.Descriptors
{
    [Serializable]
    abstract class FileSystemElementDescriptor : IElementDescriptor
    {
        /// <summary>
        /// Serializing a descriptor also serializes this element, so the wrapped object must itself
        /// be serializable.
        /// </summary>
        private readonly IFileSystemElement m_Element;

        protected FileSystemElementDescriptor(IFileSystemElement element)
        {
            m_Element = element;
        }

        #region IElementDescriptor Members

        public abstract long? FileSize
        {
            get;
        }

        /// <summary>
        /// The creation time is the element's addition date.
        /// </summary>
        public DateTime? CreationTime
        {
            get
            {
                return m_Element.AdditionDate;
            }
        }

        public DateTime? LastWriteTime
        {
            get
            {
                return m_Element.LocalModificationDate;
            }
        }

        /// <summary>
        /// Reports the same local modification date as LastWriteTime, so the two times always
        /// match.
        /// </summary>
        public DateTime? LastAccessTime
        {
            get
            {
                return m_Element.LocalModificationDate;
            }
        }

        public FileAttributes Attributes
        {
            get
            {
                return m_Element.Attributes;
            }
        }

        public bool IsWritable
        {
            get
            {
                return m_Element.HasWritePrivilege;
            }
        }

        public bool IsShared
        {
            get
            {
                return m_Element.IsSharingRoot;
            }
        }

        public bool IsVersioned
        {
            get
            {
                return m_Element.IsVersioned;
            }
        }

        public abstract bool IsDownloadable
        {
            get;
        }

        public abstract bool IsDamaged
        {
            get;
        }

        public abstract bool IsSpecialFolder
        {
            get;
        }

        public EncryptionType EncryptionAlgorithm
        {
            get
            {
                return m_Element.Encryption;
            }
        }
        #endregion
    }
}
