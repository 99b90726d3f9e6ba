using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

/// <summary>
/// Replies to an element check with the full descriptor.
/// </summary>
internal sealed class ElementDescriptorHandler : ElementCheckBase
{
    protected override PidlStreamHolder CreateItem(IExtendedElementDescriptor descriptor)
    {
        return new ElementDescriptorItem(descriptor);
    }
}
