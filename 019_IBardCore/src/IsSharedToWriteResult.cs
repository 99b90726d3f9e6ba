/*
 * Allows an IsSharedToWriteResponse to be used directly as an IsSharedToWriteResult by wrapping it
 * in a new result object.
 */
using JalraNia.RemoteCommunication;
using OnlineBackup = IBardCore.OnlineBackup;


internal sealed partial class IsSharedToWriteResult : FlaggedResultBase
{
    public static implicit operator IsSharedToWriteResult(OnlineBackup.IsSharedToWriteResponse response) {
        OnlineBackup.IsSharedToWriteResponse result = response;

        return new IsSharedToWriteResult(result);
    }
}
