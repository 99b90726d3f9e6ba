using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

sealed class ElementIndex
{
    readonly CachedDirectoryNode owner;
    Dictionary<long, IFileSystemElement> elements = new Dictionary<long, IFileSystemElement>();
    Dictionary<ulong, IFile> files = new Dictionary<ulong, IFile>();
    Dictionary<ulong, IDirectory> directories = new Dictionary<ulong, IDirectory>();

    internal ElementIndex(CachedDirectoryNode owner)
    {
        this.owner = owner;
    }

    internal void AddDirectory(IDirectory directory)
    {
        if(directory.DatabaseId.HasValue)
            elements.Add(directory.DatabaseId.Value, directory);

        this.directories.Add(directory.InternalId, directory);
    }

    internal void AddFile(IFile file)
    {
        if(file.DatabaseId.HasValue)
            this.elements.Add(file.DatabaseId.Value, file);

        this.files.Add(file.InternalId, file);
    }

    internal IDirectory TryGetSubdirectoryLocked(ulong id)
    {
        IDirectory d = null;
        lock(this.owner.GetStructureLock())
        if(this.directories.TryGetValue(id, out d))
            return d;
        return null;
    }

    internal IFile TryGetFileLocked(ulong id)
    {
        IFile d = null;
        lock(this.owner.GetStructureLock())
        if(this.files.TryGetValue(id, out d))
            return d;
        return null;
    }

    internal IFileSystemElement FindElement(long id)
    {
        IFileSystemElement d = null;
        if(this.elements.TryGetValue(id, out d))
            return d;
        return null;
    }

    internal void RemoveFile(IFile file)
    {
        if(file.DatabaseId.HasValue)
            this.elements.Remove(file.DatabaseId.Value);

        this.files.Remove(file.InternalId);
    }

    internal void RemoveDirectory(IDirectory directory)
    {
        if(directory.DatabaseId.HasValue)
            this.elements.Remove(directory.DatabaseId.Value);

        this.directories.Remove(directory.InternalId);
    }

    internal void Clear()
    {
        this.directories.Clear();
        this.files.Clear();
        this.elements.Clear();
    }
}
