/*
 * Builds a GetFilePermissions request for one file id and converts implicitly to it, so the holder
 * can be passed where that request is expected.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed class FilePermissionsHolder
{
    private GetFilePermissions request;

    public FilePermissionsHolder(long fileId)
    {
        request = new GetFilePermissions();
        request.fileId = fileId;
    }

    public static implicit operator GetFilePermissions(FilePermissionsHolder holder)
    {
        return holder.request;
    }
}
