using System;
using System.Net.Sockets;
using JalraNia.RemoteCommunication.Actions;

namespace JalraNia.RemoteCommunication.RSync
{
    /// <summary>
    /// Stages from creation to close, in the order they are declared; Created is zero.
    /// </summary>
    public enum RemoteActionSessionState
    {
        Created = 0,
        Preparing,
        Connecting,
        Authenticating,
        Performing,
        Closing,
        Closed,
        // Names the callers use: the stream size is evaluated while preparing, the stream is sent
        // while performing.
        EvaluatingStreamSize = Preparing,
        SendingStream = Performing
    }



    /// <summary>
    /// Runs actions on the older session contract and reports its action state and its connection
    /// state.
    /// </summary>
    public interface IRemoteActionSession : IDisposable, INetworkSession
    {
        void PerformAction(IRemoteAction remoteAction);
        RemoteActionSessionState ActionState { get; }
        event EventHandler<EventArgs>  ActionStateChanged;
        ConnectionState ConnectionState { get; }
    }
}
