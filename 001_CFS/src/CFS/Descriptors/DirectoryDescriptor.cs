/*
 * Describes a cached directory through the shared element descriptor and supplies the
 * directory-specific answers. A directory has no file size and is never damaged. It is
 * downloadable only when it has a parent in the database, and it is special when its type is
 * special.
 */
using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace CFS.Descriptors
{
	[Serializable]
    sealed class DirectoryDescriptor : FileSystemElementDescriptor
    {
        private readonly IDirectory m_Directory;

        public DirectoryDescriptor(IDirectory directory)
            : base(directory)
        {
            m_Directory = directory;
        }

        public override long? FileSize
        {
            get
            {
                return null;
            }
        }

        public override bool IsDownloadable
        {
            get
            {
                return m_Directory.HasParentInDatabase;
            }
        }

        public override bool IsDamaged
        {
            get { return false; }
        }

        public override bool IsSpecialFolder
        {
            get { return m_Directory.IsSpecialType; }
        }
    }
}
