using System.Net.Sockets;
using JalraNia.RemoteCommunication;

namespace IBardHighLevel
{
    /// <summary>
    /// Opens the TCP connections of the transfer sessions straight to the server.
    /// </summary>
    public class TcpClientFactory : ITcpClientFactory
    {
        public TcpClient CreateTcpClient(string destAddress, int destPort)
        {
            return new TcpClient(destAddress, destPort);
        }
    }
}
