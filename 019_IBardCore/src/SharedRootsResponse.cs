/*
 * Converts a GetRootsSharedWithUserResponse implicitly into a SharedRootsResponse by wrapping it
 * in a new instance, with no null check in the operator.
 */
using JalraNia.RemoteCommunication;
using OnlineBackup = IBardCore.OnlineBackup;


internal sealed partial class SharedRootsResponse : FileV2ListResultBase
{
    public static implicit operator SharedRootsResponse(OnlineBackup.GetRootsSharedWithUserResponse response) {
        OnlineBackup.GetRootsSharedWithUserResponse result = response;

        return new SharedRootsResponse(result);
    }
}
