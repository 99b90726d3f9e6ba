/*
 * A user login with its read and write privilege flags.
 */
namespace JalraNia.RemoteCommunication
{
    public interface ISharingPrivileges
    {
        string UserLogin { get; }
        bool ReadPrivilege { get; }
        bool WritePrivilege { get; }
    }
}
