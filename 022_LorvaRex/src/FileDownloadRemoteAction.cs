using System;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication.Actions;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.Actions;
using Utils;

/// <summary>
/// Base of the actions that fetch a file's content into a local path. After the request the
/// server sends the content as a delta transfer (RSyncReceiver) against the local file, when the
/// open mode keeps it and the content is not encrypted, else against nothing. The content lands in
/// a temporary file beside the target, goes through the encryption provider's download
/// decoration, and then replaces the target.
/// </summary>
internal abstract class FileDownloadRemoteAction : RSyncRemoteAction
{
    /// <summary>Suffix of the file beside the target that receives the raw content.</summary>
    internal const string PartialFileSuffix = ".part";

    private readonly long _fileId;
    private readonly string _localPath;
    private readonly DownloadActionFileOpenMode _openMode;
    private readonly EncryptionType _encryptionType;
    private readonly StreamDecoratorProvider _decoratorProvider;

    protected FileDownloadRemoteAction(ILoggedUserContext userContext, long fileId, string localPath, DownloadActionFileOpenMode openMode,
        EncryptionType encryptionType, StreamDecoratorProvider decoratorProvider)
        : base(userContext)
    {
        _fileId = fileId;
        _localPath = localPath;
        _openMode = openMode;
        _encryptionType = encryptionType;
        _decoratorProvider = decoratorProvider;
    }

    protected long GetFileId()
    {
        return _fileId;
    }

    protected string GetLocalPath()
    {
        return _localPath;
    }

    protected void ReceiveFile(PackageOrientedStream stream)
    {
        ReceiveFile(stream, _localPath);
    }

    /// <summary>
    /// Receives the content into targetPath.
    /// </summary>
    protected void ReceiveFile(PackageOrientedStream stream, string targetPath)
    {
        string rawPath = targetPath + PartialFileSuffix;
        bool keepBasis = _openMode != DownloadActionFileOpenMode.CreateNew && _encryptionType == EncryptionType.NoEncryption && File.Exists(targetPath);
        // The target stands from the start, as a download cut midway leaves it, so that its recovery resumes it.
        if (!File.Exists(targetPath))
            File.Create(targetPath).Dispose();
        using (Stream basis = keepBasis ? (Stream)new FileStream(targetPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) : new MemoryStream())
        using (var raw = new FileStream(rawPath, FileMode.Create, FileAccess.Write))
        {
            var receiver = new RSyncReceiver();
            receiver.AllowCompression = true;
            IAsyncResult result = receiver.BeginReceive(raw, basis, stream, null, null);
            result.AsyncWaitHandle.WaitOne();
            receiver.EndReceive(result);
        }
        // The content is decoded beside the target, which it replaces only once whole (a wrong key fails the decoding).
        string contentPath = rawPath + PartialFileSuffix;
        using (var raw = new FileStream(rawPath, FileMode.Open, FileAccess.Read))
        using (Stream content = _decoratorProvider != null ? _decoratorProvider.DecorateDownloadStream(raw) : raw)
        using (var target = new FileStream(contentPath, FileMode.Create, FileAccess.Write))
        {
            content.CopyTo(target);
        }
        File.Delete(rawPath);
        File.Replace(contentPath, targetPath, null);
    }
}
