/*
 * Downloads one remote file in sequential chunks over an authenticated connection. StartTransfer
 * must run first: it connects, authenticates, requests the file by database id and builds
 * readStream, which GetFileChunk then consumes from the front. Callers pass the position they
 * expect, and it must match the running total of sizes asked for so far. EndTransfer exchanges
 * closing OK packages, then disposes the session and the remote file handle.
 */
using System;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication.RSync;
using Utils;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;
using RSyncLib;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.AddFilePackages;
using LorvaRex.RSync;
using JalraNia.FunctionalSubsystems;
using JalraNia.RemoteCommunication.Actions.Upload;
using LorvaRex.RSync.TransferRates;

sealed class ChunkDownloadSession : RSyncConnectionBase, IGetFileChunkRSyncSession
{
    private readonly IFileSystemHandle remoteFileHandle;        
    private readonly uint transferId;
    private readonly IFile fileAboutToBeDownloaded;
    private readonly StreamDecoratorProvider streamDecoratorProvider;

    public ChunkDownloadSession(ILoggedUserContext loggedUserContext, IUserSessionMaintainer sessionMaintainer,
                                IPEndPointCreator ep, IFileSystemHandle remoteFileHandle, uint transferId, StreamDecoratorProvider streamDecoratorProvider, ITcpClientFactory clientFactory,
        RSyncConnectionBase.IntProvider uploadRate, RSyncConnectionBase.IntProvider downloadRate)
        : base(loggedUserContext, sessionMaintainer, ep, clientFactory, uploadRate, downloadRate)
    {
        // The handle is used at once to read the file element, so a null one is rejected before
        // anything else.
        if (remoteFileHandle == null)
        {
            throw new ArgumentNullException("remoteFileHandle");
        }
        
        this.remoteFileHandle = remoteFileHandle;
        this.transferId = transferId;

        // The cast throws InvalidCastException if the handle refers to something other than a
        // file.
        this.fileAboutToBeDownloaded = (IFile)remoteFileHandle.GetElement();
        this.streamDecoratorProvider = streamDecoratorProvider;
    }

    public long FileSize
    {
        get { return fileAboutToBeDownloaded.Size; }
    }

    /// <summary>
    /// Wraps the raw connection stream so BaseStream can send and read whole packages.
    /// </summary>
    protected override void InitializeStream(Stream stream)
    {
        SetBaseStream(new PackageOrientedStream(stream));
    }

    public uint TransferId
    {
        get { return transferId; }
    }

    public void StartTransfer()
    {
        EnsureConnected();
        AuthenticateSession();
        RunWithErrorHandling(() =>
        {
            // The server picks the file by its database id, so the element must already have one.
            BaseStream.SendPackage(new DownloadFileByPartsPackage(remoteFileHandle.GetElement().DatabaseId.Value));
            new OperationSuccessfulPackage(BaseStream.ReadPackage());
            // Data flows from the package stream through RemoteFileStream and a 32768-byte buffer,
            // then through the provider's download decorator.
            readStream = streamDecoratorProvider.DecorateDownloadStream(new BufferedStream(new RemoteFileStream(BaseStream), 32768));
            return true;
        });
    }

    long currentPosition;
    System.IO.Stream readStream;
    /// <summary>
    /// Chunks must be asked for in order. For example, after a call at position 0 with size 100,
    /// the next call must pass position 100 or it throws.
    /// </summary>
    public byte[] GetFileChunk(long position, uint size)
    {
        return RunWithErrorHandling(() =>
        {
            if (currentPosition != position)
            {
                throw new ArgumentException("positions differ");
            }
            currentPosition += size;

            var result = new byte[size];
            var len = 0;
            int read;
            // One Read may return fewer bytes than asked, so this loops until size bytes are
            // gathered or the stream returns 0.
            while (len < size && (read = readStream.Read(result, len, (int)size - len)) > 0)
            {
                len += read;
            }
            // At end of file the array is shrunk to what was read. For example, 60 bytes left with
            // size 100 gives a 60-byte result.
            if (len != size)
            {
                Array.Resize(ref result, len);
            }

            return result;
        });
    }

    public void EndTransfer()
    {
        RunWithErrorHandling(FinishTransfer);
    }

    /// <summary>
    /// Sends OK, waits for the server's success package, answers OK, and only then disposes.
    /// </summary>
    private bool FinishTransfer()
    {
        SendOkLogged();
        var endResponse = new OperationSuccessfulPackage(BaseStream.ReadPackage());
        BaseStream.SendOk();
        Dispose();
        return true;
    }

    public override void Dispose()
    {
        base.Dispose();
        remoteFileHandle.Dispose();
    }
}
