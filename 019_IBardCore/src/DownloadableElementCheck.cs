internal sealed class DownloadableElementCheck : ElementCheckBase {
    /// <summary>
    /// Reports whether the element can be downloaded.
    /// </summary>
    protected override ei __nf60d61bacfc5190012ec2885(JalraNia.HighLevelLogic.IExtendedElementDescriptor descriptor) {
        return new cp(((JalraNia.FunctionalSubsystems.CachedFileSystem.IElementDescriptor)descriptor).IsDownloadable);
    }
}
