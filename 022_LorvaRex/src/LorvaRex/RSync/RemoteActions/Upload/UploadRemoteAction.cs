using System;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions.Upload;
using RSyncLib;
using RSyncLib.Actions;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using Utils;

namespace LorvaRex.RSync.RemoteActions.Upload
{
    /// <summary>
    /// Sends one file or folder: the init package that GenerateInitPackage builds, then the id the
    /// server assigns (a number package), then for a file its content as a delta transfer against
    /// the server's copy (RSyncSender; compressed when the description asks for it) and then the
    /// server's operation-successful package (without content the id is the whole answer, as for
    /// AddDirectoryRemoteAction). The content goes through the encryption provider's upload
    /// decoration; SentHashSum is the MD5 of what was sent.
    /// </summary>
    public abstract class UploadRemoteAction : RSyncRemoteAction, IUploadRemoteAction
    {
        protected readonly DateTime _localModificationDate;
        protected readonly byte _attributes;
        protected readonly string _contentType;
        protected long _fileId;
        private readonly bool _folder;
        private readonly Stream _source;
        private readonly StreamDecoratorProvider _decoratorProvider;
        private long _taskId = long.MinValue;
        private string _sentHashSum;
        private long? _fileSize;

        protected UploadRemoteAction(ILoggedUserContext userContext, DateTime localModificationDate, byte attributes, bool folder,
            string contentType, Stream source, RemoteFileDescription remoteFileDescription, StreamDecoratorProvider decoratorProvider)
            : base(userContext)
        {
            _localModificationDate = localModificationDate;
            _attributes = attributes;
            _folder = folder;
            _contentType = contentType;
            _source = source;
            RemoteFileDescription = remoteFileDescription;
            _decoratorProvider = decoratorProvider;
        }

        protected abstract UploadRequestPackage GenerateInitPackage();

        /// <summary>
        /// Called once the server has accepted the init package, before the content is sent.
        /// </summary>
        protected virtual void HandleUploadStarted(PackageOrientedStream stream)
        {
        }

        /// <summary>
        /// Called with the id the server assigned to the element.
        /// </summary>
        protected virtual void OnIdReceived(long id)
        {
        }

        public RemoteFileDescription RemoteFileDescription { get; private set; }

        protected bool Folder
        {
            get { return _folder; }
        }

        /// <summary>
        /// Bytes the server will receive: the decorated size of the content, 0 for a folder or an
        /// action without content.
        /// </summary>
        protected long FileSize
        {
            get
            {
                if (!_fileSize.HasValue)
                {
                    if (_folder || _source == null)
                        _fileSize = 0;
                    else if (_decoratorProvider != null)
                        _fileSize = _decoratorProvider.EvaluateUploadStreamSize(_source);
                    else
                        _fileSize = _source.Length;
                }
                return _fileSize.Value;
            }
        }

        public long Id
        {
            get
            {
                if (_taskId == long.MinValue)
                    throw new InvalidOperationException(TextResources.YouNeedToProceedRequestFirstMessage);
                return _taskId;
            }
        }

        public string SentHashSum
        {
            get { return _sentHashSum; }
        }

        protected override void ProceedRequestInternal(PackageOrientedStream packageOrientedStream)
        {
            packageOrientedStream.SendPackage(GenerateInitPackage());
            _taskId = new NumberValuePackage(packageOrientedStream.ReadPackage()).DataSize;
            OnIdReceived(_taskId);
            if (!_folder && _source != null)
            {
                HandleUploadStarted(packageOrientedStream);
                SendContent(packageOrientedStream);
                new OperationSuccessfulPackage(packageOrientedStream.ReadPackage());
            }
        }

        private void SendContent(PackageOrientedStream packageOrientedStream)
        {
            Stream content = _decoratorProvider != null ? _decoratorProvider.DecorateUploadStream(_source) : _source;
            content = new ProgressReportingStream(content, FileSize, SetProgress);
            var sender = new RSyncSender();
            sender.Compress = RemoteFileDescription != null && RemoteFileDescription.CompressPackages;
            IAsyncResult result = sender.BeginSend(content, packageOrientedStream, null, null);
            result.AsyncWaitHandle.WaitOne();
            byte[] md5 = sender.EndSend(result);
            _sentHashSum = BitConverter.ToString(md5).Replace("-", string.Empty).ToLowerInvariant();
        }

        public override void Dispose()
        {
            if (_source != null)
                _source.Dispose();
        }

        /// <summary>
        /// Reports the share of the content read so far, in whole percents below 100 (the action
        /// reports 100 when the server has confirmed).
        /// </summary>
        private sealed class ProgressReportingStream : Stream
        {
            private readonly Stream _inner;
            private readonly long _length;
            private readonly Action<float> _report;
            private long _read;
            private int _lastPercent;

            public ProgressReportingStream(Stream inner, long length, Action<float> report)
            {
                _inner = inner;
                _length = length;
                _report = report;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int read = _inner.Read(buffer, offset, count);
                _read += read;
                int percent = _length > 0 ? (int)Math.Min(99, _read * 100 / _length) : 0;
                if (percent > _lastPercent)
                {
                    _lastPercent = percent;
                    _report(percent);
                }
                return read;
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return false; } }
            public override long Length { get { return _length; } }
            public override long Position { get { return _read; } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
            public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        }
    }
}
