/*
 * Credentials of one sid: login, system login, password as a string, email, and automatic-login
 * flags for GUI and service.
 */
using RalvoRix;

namespace JalraNia.RemoteCommunication
{
    public interface ISidCredentials
    {
        string Login { get; }
        string SystemLogin { get; set; }
        string Password { get; }
        string Email { get; set; }
        bool AutoLoginGui { get; set; }
        bool AutoLoginByService { get; set; }
        string Sid { get; }
    }
}
