/*
 * Network session that also reports whether the RSync server is alive.
 */
using System;

namespace JalraNia.RemoteCommunication.RSync
{
    public interface IPingRSyncSession : IDisposable, INetworkSession
    {
        Boolean IsRSyncServerAlive();
    }
}
