/*
 * V2 action that also reports progress and bitrate, raises progress changes and can be cancelled.
 */
using System;
using JalraNia.RemoteCommunication.Actions;

namespace JalraNia.RemoteCommunication.RSync
{
    public interface ITransferRemoteAction : IRemoteActionV2
    {
        float Progress { get; }
        float Bitrate { get; }
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        void Cancel();
    }
}
