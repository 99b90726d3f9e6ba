/*
 * Lets a GetFileResponse convert implicitly into a FileResult.
 */
using IBardCore.OnlineBackup;

internal sealed partial class FileResult : FileResultBase
{
    public static implicit operator FileResult(GetFileResponse response)
    {
        return new FileResult(response);
    }
}
