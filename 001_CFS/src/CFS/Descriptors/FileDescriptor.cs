/*
 * Describes a cached file through the shared element descriptor. Size and damage come from the
 * file itself, and a file is always downloadable and never a special folder.
 */
using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace CFS.Descriptors
{
	[Serializable]
    sealed class FileDescriptor : FileSystemElementDescriptor
    {
        private readonly IFile m_File;

        public FileDescriptor(IFile file)
            : base(file)
        {
            m_File = file;
        }

        public override long? FileSize
        {
            get
            {
                return m_File.Size;
            }
        }

        /// <summary>
        /// No further check is made for files, unlike directories, which depend on having a
        /// database parent.
        /// </summary>
        public override bool IsDownloadable
        {
            get
            {
                return true;
            }
        }

        public override bool IsDamaged
        {
            get { return m_File.IsDamaged; }
        }

        public override bool IsSpecialFolder
        {
            get { return false; }
        }
    }
}
