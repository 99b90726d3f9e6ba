/*
 * Lets a GetDescendantSyncRootsResponse be assigned directly to a DescendantSyncRootsResult
 * through an implicit conversion that calls its constructor.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed partial class DescendantSyncRootsResult : SyncRootsResultBase
{
    public static implicit operator DescendantSyncRootsResult(GetDescendantSyncRootsResponse response)
    {
        return new DescendantSyncRootsResult(response);
    }
}
