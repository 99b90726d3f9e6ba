/*
 * Builds an IsSynchronizationRoot request for one file id, and the implicit conversion returns the
 * built request.
 */
using IBardCore.OnlineBackup;

internal sealed class SynchronizationRootBuilder
{
    private readonly IsSynchronizationRoot data;

    public SynchronizationRootBuilder(long fileId)
    {
        data = new IsSynchronizationRoot { fileId = fileId };
    }

    public static implicit operator IsSynchronizationRoot(SynchronizationRootBuilder wrapperReq)
    {
        return wrapperReq.data;
    }
}
