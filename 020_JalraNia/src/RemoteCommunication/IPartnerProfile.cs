/*
 * A partner's full name and email, both settable strings.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IPartnerProfile
    {
        string NameAndSurname { get; set; }
        string Email { get; set; }
    }
}
