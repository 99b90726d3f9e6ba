/// <summary>
/// For this result the base list holds user names.
/// </summary>
internal class SubuserListResult : ErrorCollectionResponse {
    public System.Collections.Generic.ICollection<string> GetUsers() {
        return errorList;
    }
}
