/*
 * Settable read and write flags for group and others, the group name, the owner name, and an
 * IsOwner flag.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IFilePermissions
    {
        bool GroupRead { get; set; }
        bool GroupWrite { get; set; }
        bool OthersRead { get; set; }
        bool OthersWrite { get; set; }
        string GroupName { get; set; }
        bool IsOwner { get; set; }
        string Owner { get; set; }
    }
}
