/*
 * Converts a GetRootSharedByUserByFileNameResponse into a SharedRootsSyncResult.
 * MarkNotSynchronized sets a file's syn to false and marks it specified.
 */
using IBardCore.OnlineBackup;

internal sealed partial class SharedRootsSyncResult : FileResultBase
{
    private static FileV2 MarkNotSynchronized(FileV2 file)
    {
        file.syn = false;
        file.synSpecified = true;
        return file;
    }

    public static implicit operator SharedRootsSyncResult(GetRootSharedByUserByFileNameResponse response)
    {
        return new SharedRootsSyncResult(response);
    }
}
