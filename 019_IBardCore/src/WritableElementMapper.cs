/*
 * Maps an element descriptor to a WritableItem, reading IsWritable through IElementDescriptor; the
 * cast throws InvalidCastException if the descriptor lacks that interface.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

internal sealed class WritableElementMapper : ElementCheckBase
{
    protected override PidlStreamHolder MapDescriptor(IExtendedElementDescriptor descriptor)
    {
        return new WritableItem(((IElementDescriptor)descriptor).IsWritable);
    }
}
