internal sealed partial class SharingUsersResult : SubuserListResult
{
    /// <summary>
    /// Lets a GetUsersSharingWithResponse be assigned straight to this type, wrapped in a new
    /// result.
    /// </summary>
    public static implicit operator SharingUsersResult(IBardCore.OnlineBackup.GetUsersSharingWithResponse response) {
        return new SharingUsersResult(response);
    }
}
