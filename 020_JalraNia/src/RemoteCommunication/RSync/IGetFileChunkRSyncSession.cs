using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace JalraNia.RemoteCommunication.RSync
{
    /// <summary>
    /// Reads a file in chunks within a transfer started by StartTransfer and closed by EndTransfer.
    /// </summary>
    public interface IGetFileChunkRSyncSession : IDisposable, INetworkSession
    {
        /// <summary>
        /// Gets the id of the transfer.
        /// </summary>
        /// <remarks>
        /// Changes after each calling of <see cref="StartTransfer"/>.
        /// </remarks>
        uint TransferId { get; }
        Int64 FileSize { get; }
        void StartTransfer();
        void EndTransfer();
        /// <summary>
        /// The offset is a long, so files past 4 GB can be read; the chunk size is limited to the
        /// uint range.
        /// </summary>
        byte[] GetFileChunk(long offset, uint chunkSize);
    }
}
