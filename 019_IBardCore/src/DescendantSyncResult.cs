internal sealed partial class DescendantSyncResult : FlaggedResultBase
{
    /// <summary>
    /// Lets a HasSynchronizedDescendantResponse be assigned straight to this type, wrapping it in a
    /// new result.
    /// </summary>
    public static implicit operator DescendantSyncResult(IBardCore.OnlineBackup.HasSynchronizedDescendantResponse response) {
        return new DescendantSyncResult(response);
    }
}
