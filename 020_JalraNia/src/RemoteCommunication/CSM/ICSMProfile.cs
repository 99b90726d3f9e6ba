/*
 * Groups the user, group and partner profiles with an avatar update timestamp held as a long.
 */
namespace JalraNia.RemoteCommunication.CSM
{
    public interface ICSMProfile
    {
        ICSMUserProfile User { get; }
        ICSMGroupProfile Group { get; }

        ICSMPartnerProfile Partner { get; }
        long AvatarUpdateTimeStamp { get; }
    }
}
