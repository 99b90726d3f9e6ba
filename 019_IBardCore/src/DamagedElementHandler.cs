/*
 * Answers an element check with one DamagedFlagItem telling whether the descriptor is marked
 * damaged.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

internal sealed class DamagedElementHandler : ElementCheckBase
{
    protected override PidlStreamHolder CreateItem(IExtendedElementDescriptor descriptor)
    {
        return new DamagedFlagItem(descriptor.IsDamaged);
    }
}
