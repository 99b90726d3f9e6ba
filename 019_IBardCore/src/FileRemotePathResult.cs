/*
 * Keeps the remote path string from a GetFileRemotePathResponse and wraps it as an
 * IBardVisualRemotePath on each request.
 */
using RalvoRix.Paths;
using IBardCore.OnlineBackup;

internal sealed class FileRemotePathResult : BackupResponseBase
{
    private string remotePath;

    private FileRemotePathResult(GetFileRemotePathResponse response) : base(response.err)
    {
        // Copied even when the response reports an error.
        remotePath = response.rp;
    }

    public IBardVisualRemotePath GetRemotePath()
    {
        return IBardVisualRemotePath.Wrap(remotePath);
    }

    public static implicit operator FileRemotePathResult(GetFileRemotePathResponse response)
    {
        return new FileRemotePathResult(response);
    }
}
