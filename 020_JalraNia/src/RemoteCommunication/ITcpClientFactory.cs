/*
 * Creates a System.Net.Sockets TcpClient for a destination address and port.
 */
using System.Net.Sockets;

namespace JalraNia.RemoteCommunication
{
    public interface ITcpClientFactory
    {
        TcpClient CreateTcpClient(string destAddress, int destPort);
    }
}
