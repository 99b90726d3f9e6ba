/// <summary>
/// Builds a GetChild request from a parent id, file name and obligatory flag, and hands it to
/// callers through an implicit conversion to the request type.
/// </summary>
internal sealed class ChildRequestBuilder
{
    private IBardCore.OnlineBackup.GetChild request;

    public ChildRequestBuilder(long parentId, string fileName, bool obligatory) { request = new IBardCore.OnlineBackup.GetChild();
        request.parentId = parentId;
        request.fileName = fileName;
        request.obligatorySpecified = true;
        request.obligatory = obligatory;
    }

    public static implicit operator IBardCore.OnlineBackup.GetChild(ChildRequestBuilder builder) {
        return builder.request;
    }
}
