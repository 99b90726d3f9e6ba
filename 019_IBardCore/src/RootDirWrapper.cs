/*
 * Implicitly converts a GetRootDirResponse into a RootDirWrapper by constructing a new wrapper
 * around the response.
 */
using JalraNia.RemoteCommunication;
using OnlineBackup = IBardCore.OnlineBackup;


internal sealed partial class RootDirWrapper : FileResultBase
{
    public static implicit operator RootDirWrapper(OnlineBackup.GetRootDirResponse response)
    {
        OnlineBackup.GetRootDirResponse result = response;

        return new RootDirWrapper(result);
    }
}
