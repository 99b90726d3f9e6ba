/*
 * Common server-operation contract: PrepareAction, ExecuteAction on a given INetworkSession,
 * progress and bitrate readings, and a progress-change event.
 */
using System;
using JalraNia.RemoteCommunication.RSync;

namespace JalraNia.RemoteCommunication.Actions
{
    public interface IRemoteAction : IDisposable
    {
        float Progress { get; }
        float Bitrate { get; }
        void ExecuteAction(INetworkSession session);
        void PrepareAction();

        event EventHandler<ProgressChangedEventArgs> ProgressChanged;
    }
}
