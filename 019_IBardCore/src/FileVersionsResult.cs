/*
 * Lets a GetFileVersionsResponse convert implicitly into a FileVersionsResult by passing the
 * response to its constructor.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed partial class FileVersionsResult : FileVersionListResult
{
    public static implicit operator FileVersionsResult(GetFileVersionsResponse response)
    {
        return new FileVersionsResult(response);
    }
}
