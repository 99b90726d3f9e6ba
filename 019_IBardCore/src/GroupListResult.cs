internal partial class GroupListResult : ErrorCollectionResponse {
    /// <summary>
    /// Returns the inherited errorList itself, the same collection on every call.
    /// </summary>
    public System.Collections.Generic.ICollection<string> GetGroups() {
        return errorList;
    }
}
