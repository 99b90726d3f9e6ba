/*
 * Settable computer name and a flag allowing remote logout.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IRemoteUserSettings
    {
        string ComputerName { get; set; }
        bool AllowRemoteLogout { get; set; }
    }
}
