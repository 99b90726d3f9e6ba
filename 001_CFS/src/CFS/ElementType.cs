using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace CFS
{
    /// <summary>
    /// a resource on the CFS. either a file or a directory
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// It's a directory
        /// </summary>
        DirectoryEntry,
        /// <summary>
        /// it's a file
        /// </summary>
        FileEntry,
        /// <summary>
        /// cannot be determined, since it doesn't exist
        /// </summary>
        Invalid
    }
}
