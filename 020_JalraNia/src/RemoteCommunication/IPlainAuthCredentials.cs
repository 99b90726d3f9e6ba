/*
 * Adds the password to the base credentials, as a char array rather than a string.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IPlainAuthCredentials : IAuthCredentials
    {
        char[] Password { get; }
    }
}
