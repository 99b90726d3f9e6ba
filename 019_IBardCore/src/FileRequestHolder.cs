/*
 * Builds a GetFile request for one file id; the implicit conversion returns that same request
 * object.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed class FileRequestHolder
{
    private GetFile request;

    public FileRequestHolder(long fileId)
    {
        request = new GetFile();
        request.fileId = fileId;
    }

    public static implicit operator GetFile(FileRequestHolder holder)
    {
        return holder.request;
    }
}
