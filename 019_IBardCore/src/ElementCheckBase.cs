using IBardCore.Communication.Pipes;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using RalvoRix.Paths;
using Utils;

/// <summary>
/// Base for queries about one element: reads the element's id path, looks up its descriptor and
/// answers with the single item CreateItem makes of it. Lookup errors become an error item.
/// </summary>
internal abstract class ElementCheckBase : UserQueryBase
{
    private InternalPath elementPath;

    protected ElementCheckBase(PipeHeaders headers, IUserQueriesFacade queries, IFileItemData itemData, ILoggedUserContext userContext)
        : base(headers, queries, itemData, userContext)
    {
    }

    protected abstract PidlStreamHolder CreateItem(IExtendedElementDescriptor descriptor);

    public override PidlStreamHolder[] ProcessRequest()
    {
        return ExecuteSafely(() =>
        {
            elementPath = GetContext().GetInternalPath();
            IExtendedElementDescriptor descriptor = GetUserQueries().GetElementDescriptor(elementPath);
            return WrapSingle(CreateItem(descriptor));
        });
    }

    protected IUserQueriesFacade GetStatusProvider()
    {
        return GetUserQueries();
    }

    /// <summary>
    /// Remote path of the element the request names.
    /// </summary>
    protected IBardVisualRemotePath Element
    {
        get
        {
            using (IFileSystemHandle handle = GetUserQueries().ObtainFileSystemHandle(elementPath))
                return handle.GetRemotePath();
        }
    }
}
