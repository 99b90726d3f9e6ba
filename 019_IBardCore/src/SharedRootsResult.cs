/*
 * Lets a GetRootsSharedByUserResponse convert implicitly into a SharedRootsResult, a paged list of
 * FileV2 wrappers.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed partial class SharedRootsResult : FileV2ListResultBase
{
    public static implicit operator SharedRootsResult(GetRootsSharedByUserResponse response)
    {
        return new SharedRootsResult(response);
    }
}
