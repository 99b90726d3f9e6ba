/// <summary>
/// Reports whether an element is versioned by casting its descriptor to IElementDescriptor; other
/// descriptor types throw InvalidCastException.
/// </summary>
internal sealed class VersionedCheckOperation : ElementCheckBase
{
    protected override PidlStreamHolder BuildVersionedElement(JalraNia.HighLevelLogic.IExtendedElementDescriptor descriptor) {
        return new VersionedCheckResult(((JalraNia.FunctionalSubsystems.CachedFileSystem.IElementDescriptor)descriptor).IsVersioned);
    }
}
