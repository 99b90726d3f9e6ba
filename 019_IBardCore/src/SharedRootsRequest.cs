/// <summary>
/// Builds a GetRootsSharedWithUser request from a login and an optional last id, and returns that
/// same request object through the implicit conversion.
/// </summary>
internal sealed class SharedRootsRequest {
    private IBardCore.OnlineBackup.GetRootsSharedWithUser request;
    public SharedRootsRequest(string userLogin, System.Nullable<long> lastId) {
        request = new IBardCore.OnlineBackup.GetRootsSharedWithUser();
        request.userLogin = userLogin;
        // Without a last id, lastIdSpecified is false and lastId keeps its default, which marks
        // the field as absent.
        if (!lastId.HasValue) {
            request.lastIdSpecified = false;
            return;
        }
        request.lastIdSpecified = true;
        request.lastId = lastId.Value;
    }
    public static implicit operator IBardCore.OnlineBackup.GetRootsSharedWithUser(SharedRootsRequest source) {
        return source.request;
    }
}
