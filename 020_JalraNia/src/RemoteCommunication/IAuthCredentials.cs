/*
 * Login and Sid of a credential; Accept takes an IAuthCredentialsVisitor in the visitor pattern.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IAuthCredentials
    {
        string Login { get; }
        string Sid { get; }
        void Accept( IAuthCredentialsVisitor visitor );
    }
}
