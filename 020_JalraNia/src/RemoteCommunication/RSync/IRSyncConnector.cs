/*
 * Builds the sessions used against the RSync server: download, upload, single-action with and
 * without server timeout, report, file-chunk and ping sessions. It also exposes the sid and
 * write-only upload and download limits in bytes per second. It further offers a call to change
 * address and an event for connection-state changes.
 */
using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using System.Net.Sockets;
using RSyncLib;

namespace JalraNia.RemoteCommunication.RSync
{
    public interface IRSyncConnector
    {
        String Sid { get; }
        IRemoteActionSession CreateIBardDownloadRSyncSession();
        IRemoteActionSession CreateIBardUploadRSyncSession();
        IRemoteActionSession CreateSingleActionSession();
        /// <summary>
        /// Creates remote action session without any timeout from remote server.
        /// </summary>
        IRemoteActionSession CreateNoTimeoutSingleActionSession();
        IReportRSyncSession CreateReportSession();
        IGetFileChunkRSyncSession CreateDefaultGetFileChunkRSyncSession(IFileSystemHandle transferredItemHandle, UInt32 transferId, IStreamDecoratorProviderFactory factory);
        IPingRSyncSession CreatePingSession();
        Int32 UploadLimitInBytesPerSecond { set; }
        Int32 DownloadLimitInBytesPerSecond { set; }
        void ChangeAddress();
        event EventHandler<RemoteConnectionStateChangedEventArgs> RemoteConnectionStateChanged;
    }
}
