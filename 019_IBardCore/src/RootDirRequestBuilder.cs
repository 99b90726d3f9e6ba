/*
 * Wraps a fresh GetRootDir request with no fields set and converts implicitly to GetRootDir.
 */
using IBardCore.OnlineBackup;

internal sealed class RootDirRequestBuilder
{
    private readonly GetRootDir data;

    public RootDirRequestBuilder()
    {
        data = new GetRootDir();
    }

    public static implicit operator GetRootDir(RootDirRequestBuilder wrapperReq)
    {
        return wrapperReq.data;
    }
}
