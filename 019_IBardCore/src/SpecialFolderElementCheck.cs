/// <summary>
/// Answers one question per element: whether it is a special folder. CreateItem reads the
/// IsSpecialFolder flag from the descriptor and wraps it in a SpecialFolderItem.
/// </summary>
internal sealed class SpecialFolderElementCheck : ElementCheckBase {
    public SpecialFolderElementCheck(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, Utils.ILoggedUserContext userContext)
        : base(headers, queries, itemData, userContext)
    {
    }

    protected override PidlStreamHolder CreateItem(JalraNia.HighLevelLogic.IExtendedElementDescriptor descriptor) {
        // The extended descriptor must also implement IElementDescriptor, or the cast throws.
        return new SpecialFolderItem(((JalraNia.FunctionalSubsystems.CachedFileSystem.IElementDescriptor)descriptor).IsSpecialFolder);
    }
}
