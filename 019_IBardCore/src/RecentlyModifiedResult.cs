/*
 * Lets a GetRecentlyModifiedDirChildrenResponse convert implicitly into a RecentlyModifiedResult,
 * a file list result carrying the syncDir flag.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed partial class RecentlyModifiedResult : FileListResultBase
{
    public static implicit operator RecentlyModifiedResult(GetRecentlyModifiedDirChildrenResponse response)
    {
        return new RecentlyModifiedResult(response);
    }
}
