using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

/// <summary>
/// Runs an action on a directory and does nothing with a file.
/// </summary>
internal sealed class FSEVisitor : IFileSystemElementVisitor
{
    private readonly Action<IDirectory> onDirectory;

    public FSEVisitor(Action<IDirectory> onDirectory)
    {
        this.onDirectory = onDirectory;
    }

    public void Visit(IFile file)
    {
    }

    public void Visit(IDirectory directory)
    {
        onDirectory(directory);
    }
}
