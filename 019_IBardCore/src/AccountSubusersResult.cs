internal sealed partial class AccountSubusersResult : ErrorCollectionResponse {
    /// <summary>
    /// For this result the base list holds the subuser names, not errors.
    /// </summary>
    public System.Collections.Generic.ICollection<string> GetSubusers() {
        return errorList;
    }
    public static implicit operator AccountSubusersResult(IBardCore.OnlineBackup.GetAccountSubusersResponse response) {
        return new AccountSubusersResult(response.err, response.AccountSubusers);
    }
}
