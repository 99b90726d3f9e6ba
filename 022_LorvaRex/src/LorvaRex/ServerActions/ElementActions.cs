using System;
using System.Collections.Generic;
using JalraNia.RemoteCommunication.Actions.Remove;
using JalraNia.RemoteCommunication.Actions.Share;
using JalraNia.RemoteCommunication.Actions.VersionControl;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.VersionControlPackages;
using Utils;

namespace LorvaRex.ServerActions
{
    /// <summary>
    /// Deletes elements on the server.
    /// </summary>
    internal sealed class RemoveFilesAction : AbstractRemoveAction
    {
        public RemoveFilesAction(ILoggedUserContext userContext, ICollection<long> fileIds)
            : base(userContext, fileIds)
        {
        }

        protected override BaseDeleteFilesPackage CreateDeletePackage(ICollection<long> ids)
        {
            return new DeleteFilesPackage(ids);
        }
    }

    /// <summary>
    /// Deletes one stored earlier version of a file.
    /// </summary>
    internal sealed class RemoveFileVersionAction : RSyncRemoteAction, IRemovePreviousVersionAction
    {
        private readonly long _fileId;
        private readonly long _versionId;
        private readonly ThreadSafeEventWrapper<FileVersionRemovedSuccessfullyEventArgs> _removed = new ThreadSafeEventWrapper<FileVersionRemovedSuccessfullyEventArgs>();

        public RemoveFileVersionAction(ILoggedUserContext userContext, long fileId, long versionId)
            : base(userContext)
        {
            _fileId = fileId;
            _versionId = versionId;
        }

        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            stream.SendPackage(new RemoveFileVersionPackage(_fileId, _versionId));
            new OperationSuccessfulPackage(stream.ReadPackage());
            _removed.Raise(this, new FileVersionRemovedSuccessfullyEventArgs(_fileId, _versionId));
        }

        public event EventHandler<FileVersionRemovedSuccessfullyEventArgs> FileVersionRemovedSuccessfully
        {
            add { _removed.AddHandler(value); }
            remove { _removed.RemoveHandler(value); }
        }
    }

    /// <summary>
    /// Shares an element with another user, with read and write privileges.
    /// </summary>
    internal sealed class ShareWithUserAction : RSyncRemoteAction, IShareWithUserAction
    {
        private readonly long _fileId;
        private readonly string _userLogin;
        private readonly bool _read;
        private readonly bool _write;
        private readonly ThreadSafeEventWrapper<FileSharedWithUserEventArgs> _shared = new ThreadSafeEventWrapper<FileSharedWithUserEventArgs>();

        public ShareWithUserAction(ILoggedUserContext userContext, long fileId, string userLogin, bool readPrivilege, bool writePrivilege)
            : base(userContext)
        {
            _fileId = fileId;
            _userLogin = userLogin;
            _read = readPrivilege;
            _write = writePrivilege;
        }

        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            stream.SendPackage(new ShareFileWithUserPackage(_fileId, _userLogin, _read, _write));
            new OperationSuccessfulPackage(stream.ReadPackage());
            _shared.Raise(this, new FileSharedWithUserEventArgs(_fileId, _userLogin, _read, _write));
        }

        public event EventHandler<FileSharedWithUserEventArgs> FileSharedWithUser
        {
            add { _shared.AddHandler(value); }
            remove { _shared.RemoveHandler(value); }
        }
    }

    /// <summary>
    /// Stops sharing an element with every user.
    /// </summary>
    internal sealed class UnshareWithAllUsersAction : RSyncRemoteAction, IUnshareWithAllUsersAction
    {
        private readonly long _fileId;
        private readonly ThreadSafeEventWrapper<FileUnsharedWithAllUsersEventArgs> _unshared = new ThreadSafeEventWrapper<FileUnsharedWithAllUsersEventArgs>();

        public UnshareWithAllUsersAction(ILoggedUserContext userContext, long fileId)
            : base(userContext)
        {
            _fileId = fileId;
        }

        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            stream.SendPackage(new UnshareFileWithAllUsersPackage(_fileId));
            new OperationSuccessfulPackage(stream.ReadPackage());
            _unshared.Raise(this, new FileUnsharedWithAllUsersEventArgs(_fileId));
        }

        public event EventHandler<FileUnsharedWithAllUsersEventArgs> FileUnsharedWithAllUsers
        {
            add { _unshared.AddHandler(value); }
            remove { _unshared.RemoveHandler(value); }
        }
    }

    /// <summary>
    /// Turns versioning of a file off.
    /// </summary>
    internal sealed class TurnOffVersionControlAction : RSyncRemoteAction, ITurnOffVersionControlAction
    {
        private readonly long _fileId;
        private readonly ThreadSafeEventWrapper<VersionControlTurnedOffSuccessfullyEventArgs> _turnedOff = new ThreadSafeEventWrapper<VersionControlTurnedOffSuccessfullyEventArgs>();

        public TurnOffVersionControlAction(ILoggedUserContext userContext, long fileId)
            : base(userContext)
        {
            _fileId = fileId;
        }

        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            stream.SendPackage(new TurnOffVersionControlPackage(_fileId));
            new OperationSuccessfulPackage(stream.ReadPackage());
            _turnedOff.Raise(this, new VersionControlTurnedOffSuccessfullyEventArgs(_fileId));
        }

        public event EventHandler<VersionControlTurnedOffSuccessfullyEventArgs> VersionControlTurnedOffSuccessfully
        {
            add { _turnedOff.AddHandler(value); }
            remove { _turnedOff.RemoveHandler(value); }
        }
    }

    /// <summary>
    /// Deletes an element only if its revision on the server is still the given one.
    /// </summary>
    internal sealed class DeleteWithRevisionCheckAction : SendSinglePackageRSyncAction
    {
        public DeleteWithRevisionCheckAction(ILoggedUserContext userContext, long elementId, long revision)
            : base(userContext, new DeleteWithRevisionCheckPackage(elementId, revision))
        {
        }
    }
}
