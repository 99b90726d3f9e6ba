internal sealed class SpecialFolderElementCheck : ElementCheckBase {
    /// <summary>
    /// Reports whether the element is a special folder.
    /// </summary>
    protected override ei __nf60d61bacfc5190012ec2885(JalraNia.HighLevelLogic.IExtendedElementDescriptor descriptor) {
        return new gm(((JalraNia.FunctionalSubsystems.CachedFileSystem.IElementDescriptor)descriptor).IsSpecialFolder);
    }
}
