/*
 * Builds a GetRootSharedByUserByFileName request from a root name and a user login, both stored as
 * given, and converts implicitly to it.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed class RootSharedByUserQuery
{
    private GetRootSharedByUserByFileName request;

    public RootSharedByUserQuery(string rootName, string userLogin)
    {
        request = new GetRootSharedByUserByFileName();
        request.rootName = rootName;
        request.userLogin = userLogin;
    }

    public static implicit operator GetRootSharedByUserByFileName(RootSharedByUserQuery query)
    {
        return query.request;
    }
}
