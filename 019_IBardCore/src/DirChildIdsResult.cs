/*
 * Lets a GetDirChildIdsResponse convert implicitly into a DirChildIdsResult.
 */
using IBardCore.OnlineBackup;

internal sealed partial class DirChildIdsResult : FileIdListResultBase
{
    public static implicit operator DirChildIdsResult(GetDirChildIdsResponse response)
    {
        return new DirChildIdsResult(response);
    }
}
