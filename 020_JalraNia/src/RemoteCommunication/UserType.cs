/*
 * Account kinds numbered 1 to 3, so the default zero has no name.
 */
namespace JalraNia.RemoteCommunication
{
    public enum UserType
    {
        Private = 1,
        Corporate = 2,
        Partner = 3
    }
}
