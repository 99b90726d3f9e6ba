internal sealed partial class AccountGroupsResult : GroupListResult {
    /// <summary>
    /// Converts a groups response into the shared group list result.
    /// </summary>
    public static implicit operator AccountGroupsResult(IBardCore.OnlineBackup.GetAccountGroupsResponse response) {
        return new AccountGroupsResult(response);
    }
}
