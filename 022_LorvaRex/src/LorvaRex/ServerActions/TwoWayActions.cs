using System;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using LorvaRex.RSync.RemoteActions;
using RalvoRix.Paths;
using RSyncLib;
using RSyncLib.Actions;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using Utils;

namespace LorvaRex.ServerActions
{
    /// <summary>
    /// Two-way synchronization: fetches the server's content of an element into the temporary
    /// path (the same request and answer as DownloadFileAction: no revision follows; the update
    /// task records the element's), then puts the file in place of the target and gives it
    /// the last transfer modification date, the time the synchronization database records for it.
    /// </summary>
    internal sealed class FileDownloadAction : FileDownloadRemoteAction, ITwoWaySynchronizationAction
    {
        private readonly string _targetLocalPath;
        private readonly string _tmpLocalPath;
        private readonly DateTime _lastTransferModificationDate;

        public FileDownloadAction(ILoggedUserContext userContext, long elementId, string targetLocalPath, string tmpLocalPath, DateTime lastTransferModificationDate)
            : base(userContext, elementId, targetLocalPath, DownloadActionFileOpenMode.CreateOrOverwrite, EncryptionType.NoEncryption, null)
        {
            _targetLocalPath = targetLocalPath;
            _tmpLocalPath = tmpLocalPath;
            _lastTransferModificationDate = lastTransferModificationDate;
        }

        /// <summary>The server sends no revision with a download: 0 (UploadTransferTask takes the element's).</summary>
        public long Revision { get; private set; }

        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            stream.SendPackage(new DownloadFilePackage(GetFileId()));
            ReceiveFile(stream, _tmpLocalPath);
            if (File.Exists(_targetLocalPath))
                File.Delete(_targetLocalPath);
            File.Move(_tmpLocalPath, _targetLocalPath);
            File.SetLastWriteTime(_targetLocalPath, _lastTransferModificationDate);
        }
    }

    /// <summary>
    /// Two-way synchronization: uploads a changed file over the revision the client last saw.
    /// The server either accepts (a number package with the element id) and takes the content, or
    /// answers that the revisions conflict, with a new name: then the local content is copied to a
    /// temporary file beside the original (Conflicted fires), sent as that new element, and the
    /// temporary file becomes the conflict copy under the new name (ConflictResolved fires). The
    /// server ends with the new revisions of the element and its parent.
    /// </summary>
    internal sealed class CommitUploadAction : RSyncRemoteAction, ICommitAction
    {
        private readonly long _elementId;
        private readonly IBardLocalPath _sourceLocalPath;
        private readonly long _revision;
        private readonly DateTime _lastLocalModificationDate;
        private readonly byte[] _md5;
        private readonly ThreadSafeEventWrapper<EventArgs> _conflicted = new ThreadSafeEventWrapper<EventArgs>();
        private readonly ThreadSafeEventWrapper<EventArgs> _conflictResolved = new ThreadSafeEventWrapper<EventArgs>();

        public CommitUploadAction(ILoggedUserContext userContext, long elementId, IBardLocalPath sourceLocalPath, long revision, DateTime lastLocalModificationDate, byte[] md5)
            : base(userContext)
        {
            _elementId = elementId;
            _sourceLocalPath = sourceLocalPath;
            _revision = revision;
            _lastLocalModificationDate = lastLocalModificationDate;
            _md5 = md5;
            Id = elementId;
        }

        public long Id { get; private set; }
        public string SentHashSum { get; private set; }
        public long Revision { get; private set; }
        public long ParentRevision { get; private set; }
        public long PreviousParentRevision { get; private set; }
        public IBardLocalPath NewPath { get; private set; }
        public IBardLocalPath TmpPath { get; private set; }

        public event EventHandler Conflicted
        {
            add { _conflicted.AddHandler(new EventHandler<EventArgs>(value)); }
            remove { _conflicted.RemoveHandler(new EventHandler<EventArgs>(value)); }
        }

        public event EventHandler ConflictResolved
        {
            add { _conflictResolved.AddHandler(new EventHandler<EventArgs>(value)); }
            remove { _conflictResolved.RemoveHandler(new EventHandler<EventArgs>(value)); }
        }

        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            stream.SendPackage(new CommitFilePackage(_elementId, _revision, _lastLocalModificationDate, _md5));
            RawPackage answer = stream.ReadPackage();
            if (answer.PackageType == (ushort)PackageTypes.ConflictedPackage)
            {
                string newName = new RevisionsConflictedPackage(answer).NewName;
                IBardLocalPath parent = _sourceLocalPath.GetParent();
                NewPath = parent.Combine(newName);
                TmpPath = parent.Combine(newName + ".tmp");
                _conflicted.Raise(this, EventArgs.Empty);
                File.Copy(_sourceLocalPath.FullPath, TmpPath.FullPath, true);
                Id = new NumberValuePackage(stream.ReadPackage()).DataSize;
                SendContent(stream, TmpPath.FullPath);
                ReadRevisions(stream);
                if (File.Exists(NewPath.FullPath))
                    File.Delete(NewPath.FullPath);
                File.Move(TmpPath.FullPath, NewPath.FullPath);
                _conflictResolved.Raise(this, EventArgs.Empty);
            }
            else
            {
                Id = new NumberValuePackage(answer).DataSize;
                SendContent(stream, _sourceLocalPath.FullPath);
                ReadRevisions(stream);
            }
        }

        private void SendContent(PackageOrientedStream stream, string path)
        {
            using (var content = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var sender = new RSyncSender();
                IAsyncResult result = sender.BeginSend(content, stream, null, null);
                result.AsyncWaitHandle.WaitOne();
                SentHashSum = BitConverter.ToString(sender.EndSend(result)).Replace("-", string.Empty).ToLowerInvariant();
            }
        }

        private void ReadRevisions(PackageOrientedStream stream)
        {
            var revisions = new RevisionPackage(stream.ReadPackage());
            Revision = revisions.Revision;
            ParentRevision = revisions.ParentRevision;
            PreviousParentRevision = revisions.PreviousParentRevision;
        }
    }
}
