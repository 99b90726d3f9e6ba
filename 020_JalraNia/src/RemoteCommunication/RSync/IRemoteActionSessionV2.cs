/*
 * Second-generation action session that runs an IRemoteActionV2 and raises an event when a remote
 * action ends.
 */
using System;
using System.Net.Sockets;
using JalraNia.RemoteCommunication.Actions;

namespace JalraNia.RemoteCommunication.RSync
{
    public interface IRemoteActionSessionV2 : IDisposable, INetworkSessionV2
    {
        void PerformAction(IRemoteActionV2 remoteAction);
        event EventHandler<RemoteActionEndedEventArgs> RemoteActionEnded;
    }
}
