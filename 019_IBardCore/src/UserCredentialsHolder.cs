/*
 * Wraps a GetUserCredentials request that has no parameters; every conversion of one holder
 * returns the same instance, created in the constructor.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed class UserCredentialsHolder
{
    private GetUserCredentials request;

    public UserCredentialsHolder()
    {
        request = new GetUserCredentials();
    }

    public static implicit operator GetUserCredentials(UserCredentialsHolder holder)
    {
        return holder.request;
    }
}
