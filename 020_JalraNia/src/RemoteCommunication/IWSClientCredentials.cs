/*
 * Read-only email and login of a web service client.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IWSClientCredentials
    {
        string Email { get; }
        string Login { get; }
    }
}
