/*
 * Answers an element check with one ElementDescriptorItem built from the element's extended
 * descriptor; the constructor only passes headers, queries, item data and user context to
 * ElementCheckBase.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

internal sealed class ElementDescriptorHandler : ElementCheckBase
{
    public ElementDescriptorHandler(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, Utils.ILoggedUserContext userContext)
        : base(headers, queries, itemData, userContext)
    {
    }

    protected override PidlStreamHolder CreateItem(IExtendedElementDescriptor descriptor)
    {
        return new ElementDescriptorItem(descriptor);
    }
}
