/*
 * Connection states; DISCONNECTED has Disconnected's value, so the two compare equal.
 */
namespace JalraNia.RemoteCommunication.RSync
{
    public enum ConnectionState
    {
        NotStarted,
        Connected,
        Disconnected,
        DISCONNECTED = Disconnected
    }
}
