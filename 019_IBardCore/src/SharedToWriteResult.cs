/*
 * Lets a HasDescendantSharedToWriteResponse convert implicitly into a SharedToWriteResult.
 */
using IBardCore.OnlineBackup;

internal sealed partial class SharedToWriteResult : FlaggedResultBase
{
    public static implicit operator SharedToWriteResult(HasDescendantSharedToWriteResponse response)
    {
        return new SharedToWriteResult(response);
    }
}
