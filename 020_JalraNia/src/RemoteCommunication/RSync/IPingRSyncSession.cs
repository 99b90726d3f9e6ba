using System;
using QualaZo.IBardUtils.Common.Logging;

namespace JalraNia.RemoteCommunication.RSync
{
    /// <summary>
    /// Checks whether the server answers.
    /// </summary>
    public interface IPingRSyncSession : IDisposable, INetworkSession
    {
        Boolean IsRSyncServerAlive();
    }
}
