/// <summary>
/// For each descriptor given to CreateItem, reports the element's IsDownloadable flag wrapped in a
/// DownloadableItem.
/// </summary>
internal sealed class DownloadableElementCheck : ElementCheckBase {
    public DownloadableElementCheck(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, Utils.ILoggedUserContext userContext)
        : base(headers, queries, itemData, userContext)
    {
    }

    protected override PidlStreamHolder CreateItem(JalraNia.HighLevelLogic.IExtendedElementDescriptor descriptor) {
        // The cast assumes the extended descriptor also implements IElementDescriptor; if it does
        // not, an InvalidCastException is thrown.
        return new DownloadableItem(((JalraNia.FunctionalSubsystems.CachedFileSystem.IElementDescriptor)descriptor).IsDownloadable);
    }
}
