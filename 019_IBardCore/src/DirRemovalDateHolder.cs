/*
 * Builds a GetDirLastChildRemovalDate request for one directory id and converts implicitly to it,
 * so a holder can be passed where the request is expected.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed class DirRemovalDateHolder
{
    private GetDirLastChildRemovalDate request;

    public DirRemovalDateHolder(long dirId)
    {
        request = new GetDirLastChildRemovalDate();
        request.dirId = dirId;
    }

    public static implicit operator GetDirLastChildRemovalDate(DirRemovalDateHolder holder)
    {
        return holder.request;
    }
}
