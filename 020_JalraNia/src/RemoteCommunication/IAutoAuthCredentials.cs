/*
 * Adds SSOUserHash and the settable Alt and OldAlt to the base credentials.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IAutoAuthCredentials : IAuthCredentials
    {
        string SSOUserHash { get; }
        string Alt { get; set; }
        string OldAlt { get; set; }
    }
}
