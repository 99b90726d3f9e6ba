using System;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions.Upload;
using Utils;

namespace LorvaRex.RSync.RemoteActions.Upload
{
    /// <summary>
    /// Upload of a new element under a parent folder; IdAssigned fires with the id the server gave.
    /// </summary>
    public abstract class AddFileRemoteAction : UploadRemoteAction, IAddRemoteAction
    {
        private readonly ThreadSafeEventWrapper<IdAssignedEventArgs> _idAssigned = new ThreadSafeEventWrapper<IdAssignedEventArgs>();
        protected readonly EncryptionType _encryptionType;

        protected AddFileRemoteAction(ILoggedUserContext userContext, long parentId, string fileName, DateTime localModificationDate,
            byte attributes, bool folder, string contentType, Stream localFileStream, RemoteFileDescription remoteFileDescription,
            StreamDecoratorProvider decoratorProvider)
            : base(userContext, localModificationDate, attributes, folder, contentType, localFileStream, remoteFileDescription, decoratorProvider)
        {
            ParentId = parentId;
            FileName = fileName;
            _encryptionType = remoteFileDescription.Encryption;
        }

        protected AddFileRemoteAction(ILoggedUserContext userContext, long parentId, string fileName, DateTime localModificationDate,
            byte attributes, bool folder, string contentType, Stream localFileStream, EncryptionType encryptionType,
            StreamDecoratorProvider decoratorProvider, bool compressPackages)
            : this(userContext, parentId, fileName, localModificationDate, attributes, folder, contentType, localFileStream,
                new RemoteFileDescription(encryptionType, compressPackages, false), decoratorProvider)
        {
        }

        protected long ParentId { get; private set; }

        protected string FileName { get; private set; }

        protected override void OnIdReceived(long id)
        {
            _idAssigned.Raise(this, new IdAssignedEventArgs(id));
        }

        public event EventHandler<IdAssignedEventArgs> IdAssigned
        {
            add { _idAssigned.AddHandler(value); }
            remove { _idAssigned.RemoveHandler(value); }
        }
    }
}
