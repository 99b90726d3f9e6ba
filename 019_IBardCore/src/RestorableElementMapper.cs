/*
 * Maps an element descriptor to a RestorableItem carrying its IsRestorable flag.
 */
using JalraNia.HighLevelLogic;

internal sealed class RestorableElementMapper : ElementCheckBase
{
    protected override PidlStreamHolder MapDescriptor(IExtendedElementDescriptor descriptor)
    {
        return new RestorableItem(descriptor.IsRestorable);
    }
}
