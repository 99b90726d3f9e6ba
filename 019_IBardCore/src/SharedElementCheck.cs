/// <summary>
/// Reports an element's IsShared flag, cast from the extended descriptor, passed to a new gs.
/// </summary>
internal sealed class SharedElementCheck : ElementCheckBase {
    protected override ei __nf60d61bacfc5190012ec2885(JalraNia.HighLevelLogic.IExtendedElementDescriptor descriptor) {
        return new gs(((JalraNia.FunctionalSubsystems.CachedFileSystem.IElementDescriptor)descriptor).IsShared);
    }
}
