internal partial class SubuserListResult : ErrorCollectionResponse {
    /// <summary>
    /// Returns the inherited errorList itself, the same collection on every call.
    /// </summary>
    public System.Collections.Generic.ICollection<string> GetUsers() {
        return errorList;
    }
}
