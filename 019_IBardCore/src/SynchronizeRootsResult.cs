internal sealed partial class SynchronizeRootsResult : SynchronizedFileListResult
{
    /// <summary>
    /// Lets a GetSynchronizeRootsResponse be assigned straight to this type, wrapped in a new
    /// result.
    /// </summary>
    public static implicit operator SynchronizeRootsResult(IBardCore.OnlineBackup.GetSynchronizeRootsResponse response) {
        return new SynchronizeRootsResult(response);
    }
}
