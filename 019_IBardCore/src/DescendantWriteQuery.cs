/*
 * Builds a HasDescendantSharedToWrite request for one directory id, and the implicit conversion
 * hands back the built request.
 */
using IBardCore.OnlineBackup;

internal sealed class DescendantWriteQuery
{
    private readonly HasDescendantSharedToWrite data;

    public DescendantWriteQuery(long dirId)
    {
        data = new HasDescendantSharedToWrite { dirId = dirId };
    }

    public static implicit operator HasDescendantSharedToWrite(DescendantWriteQuery wrapperReq)
    {
        return wrapperReq.data;
    }
}
