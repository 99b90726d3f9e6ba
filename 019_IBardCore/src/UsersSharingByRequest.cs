/// <summary>
/// Builds a GetUsersSharingBy request that holds lastLogin as given, null included, and hands that
/// same object out by implicit conversion.
/// </summary>
internal sealed class UsersSharingByRequest {
    private IBardCore.OnlineBackup.GetUsersSharingBy request;
    public UsersSharingByRequest(string lastLogin) {
        request = new IBardCore.OnlineBackup.GetUsersSharingBy();
        request.lastLogin = lastLogin;
    }
    public static implicit operator IBardCore.OnlineBackup.GetUsersSharingBy(UsersSharingByRequest source) {
        return source.request;
    }
}
