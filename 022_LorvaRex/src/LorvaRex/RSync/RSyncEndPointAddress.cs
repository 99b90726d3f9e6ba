using System.Net;

namespace LorvaRex.RSync
{
    /// <summary>
    /// Where the RSync server listens: the resolved address and port, and the host name that the
    /// server's TLS certificate is checked against.
    /// </summary>
    public class RSyncEndPoint
    {
        public RSyncEndPoint(IPEndPoint ipEndPoint, string hostAddress)
        {
            IPEndPoint = ipEndPoint;
            HostAddress = hostAddress;
        }

        public IPEndPoint IPEndPoint { get; private set; }

        public string HostAddress { get; private set; }
    }
}
