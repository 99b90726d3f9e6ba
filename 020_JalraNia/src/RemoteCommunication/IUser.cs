/*
 * A result of FindUsers: the user's name, login and city.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IUser
    {
        string Name { get; }
        string Login { get; }
        string City { get; }
    }
}
