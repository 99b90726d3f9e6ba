/*
 * One sharing party: email, SSOUserHash, user id, and AvatarModificationDate held as a long.
 */
namespace JalraNia.RemoteCommunication
{
    public interface ISharingInfo
    {
        long AvatarModificationDate { get; set; }
        string Email { get; set; }
        string SSOUserHash { get; set; }
        long UserId { get; set; }
    }
}
