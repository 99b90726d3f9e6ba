/*
 * Lets a GetDirChildrenResponse convert implicitly into a DirChildrenResult by wrapping it.
 */
using IBardCore.OnlineBackup;

internal sealed partial class DirChildrenResult : FileListResultBase
{
    public static implicit operator DirChildrenResult(GetDirChildrenResponse response)
    {
        return new DirChildrenResult(response);
    }
}
