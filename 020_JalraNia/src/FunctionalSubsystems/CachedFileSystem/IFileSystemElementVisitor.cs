/*
 * Handles files and directories separately, with one Visit overload for each kind.
 */
namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    public interface IFileSystemElementVisitor
    {
        void Visit(IFile file);
        void Visit(IDirectory directory);
    }
}
