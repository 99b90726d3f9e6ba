/*
 * Converts a GetFileSharingInfoResponse implicitly into a FileSharingInfoResult, building a fresh
 * wrapper around the response each time it is assigned or passed.
 */
using JalraNia.RemoteCommunication;
using OnlineBackup = IBardCore.OnlineBackup;


internal sealed partial class FileSharingInfoResult : SharingInfoResultBase
{
    public static implicit operator FileSharingInfoResult(OnlineBackup.GetFileSharingInfoResponse response) {
        OnlineBackup.GetFileSharingInfoResponse result = response;

        return new FileSharingInfoResult(result);
    }
}
