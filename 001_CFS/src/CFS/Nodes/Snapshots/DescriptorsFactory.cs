using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using CFS.Descriptors;
using CFS.Nodes.Snapshots;

namespace CFS.Nodes.Snapshots
{
    /// <summary>
    /// A factory used to convert from a live element to its snapshot equivalent.
    /// </summary>
    public static class DescriptorsFactory
    {

        /// <summary>
        /// Returns the descriptor equivalent to the provided element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException">The type of the element does not belong to the internal snapshot structure.</exception>
        public static IElementDescriptor CreateDescriptor(IFileSystemElement element)
        {
            // Directories are tested first, so an element implementing both interfaces gets a
            // DirectoryDescriptor.
            if (element is IDirectory)
            {
                return new DirectoryDescriptor((IDirectory)element);
            }
            if (element is IFile)
            {
                return new FileDescriptor((IFile)element);
            }
            throw new NotSupportedException("The type of the element does not belong to the internal snapshot structure.");
        }
    }
}
