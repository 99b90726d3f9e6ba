/*
 * Session contract offering Break, BreakAndCancelTransfer, Pause, Resume and Stop, the underlying
 * PackageOrientedStream, and a RemoteActionEnded event.
 */
using System;
using System.Net.Sockets;
using RSyncLib;

namespace JalraNia.RemoteCommunication.RSync
{
    public interface INetworkSession : IDisposable
    {
        void Break();
        void BreakAndCancelTransfer();
        PackageOrientedStream BaseStream
        {
            get;
        }
        event EventHandler<RemoteActionEndedEventArgs> RemoteActionEnded;

        #region -=[ENCRYPTION_UTIL]=-
        void Pause();
        void Resume();
        void Stop();
        #endregion
    }
}
