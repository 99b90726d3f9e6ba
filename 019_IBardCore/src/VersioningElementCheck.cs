/// <summary>
/// Ignores the descriptor and passes whether versioning is available, read from the queries facade,
/// to a new w.
/// </summary>
internal sealed class VersioningElementCheck : ElementCheckBase {
    protected override ei __nf60d61bacfc5190012ec2885(JalraNia.HighLevelLogic.IExtendedElementDescriptor descriptor) {
        return new w(GetUserQueries().IsVersioningAvailable);
    }
}
