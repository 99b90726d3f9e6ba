using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;

/// <summary>
/// A folder of the cache's own making, with no record on the server: its data is a placeholder
/// that carries only its name. Its subclasses name the loading of their children
/// InitializeChildren, SyncFromRemote or HasSharedUsers, the making of a child asked for by name
/// FindChild, AddChild or CreateSharedChild, and the folder's remote path GetVisualRemotePath or
/// GetRemotePath: here each name leads to the next, so a subclass overrides the one it names.
/// </summary>
internal abstract class FolderElement : CachedDirectoryNode
{
    protected FolderElement(IRemoteDataProvider dataProvider, FileSystemContext context, CachedDirectoryNode parent, string name)
        : base(dataProvider, context, parent, new PlaceholderFileData(name))
    {
    }

    protected FolderElement(IRemoteDataProvider dataProvider, FileSystemContext context, ulong id, CachedDirectoryNode parent, string name)
        : base(dataProvider, context, id, parent, new PlaceholderFileData(name))
    {
    }

    protected override bool InitializeChildren()
    {
        return SyncFromRemote();
    }

    protected virtual bool SyncFromRemote()
    {
        return HasSharedUsers();
    }

    protected virtual bool HasSharedUsers()
    {
        return false;
    }

    public override CachedElement FindChild(string name)
    {
        return AddChild(name);
    }

    public virtual CachedElement AddChild(string name)
    {
        return CreateSharedChild(name);
    }

    public virtual CachedElement CreateSharedChild(string name)
    {
        throw new FileSystemElementNotFoundException(GetVisualRemotePath().Combine(name));
    }

    public override IBardVisualRemotePath GetVisualRemotePath()
    {
        return GetRemotePath();
    }

    public virtual IBardVisualRemotePath GetRemotePath()
    {
        return base.GetVisualRemotePath();
    }
}
