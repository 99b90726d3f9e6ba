/*
 * Lets a GetUsersSharingByResponse convert implicitly into a UsersSharingResult by passing the
 * response to its constructor.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed partial class UsersSharingResult : SubuserListResult
{
    public static implicit operator UsersSharingResult(GetUsersSharingByResponse response)
    {
        return new UsersSharingResult(response);
    }
}
