/*
 * Adds a non-nullable size and a damage flag to the members shared by all elements.
 */
namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    public interface IFile : IFileSystemElement
    {
        long Size { get; }
        bool IsDamaged { get; }
    }
}
