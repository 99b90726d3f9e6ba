using System.Net;

namespace LorvaRex.RSync
    {
    /// <summary>
    /// Represents IPEndPoint function wrapper for dependency injection
    /// </summary>
    /// <returns>Instance of RSyncEndPoint</returns>
    public delegate RSyncEndPoint IPEndPointCreator();
    }
