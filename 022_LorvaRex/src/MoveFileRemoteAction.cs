/*
 * Asks the server to move one file-system element under a new parent directory and passes the
 * isVolatile flag in the request unchanged. Once the server replies with success, it tells
 * FileMoved subscribers the element id and its new parent id.
 */
using System;
using JalraNia.RemoteCommunication.Actions.Modify;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using Utils;
using JalraNia.RemoteCommunication.Actions;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.Exceptions;

sealed class MoveFileRemoteAction : RSyncRemoteAction, IMoveFileAction
{
    private long _fseidToMove;
    private long _newParentDirectoryFSEID;
    private bool _isVolatile;
    
    /// <summary>
    /// Subscriptions go through the event accessors below into this wrapper, which raises the event
    /// to the handlers held at that moment.
    /// </summary>
    private readonly ThreadSafeEventWrapper<FileMovedEventArgs> _fileMovedEventAggregator = new ThreadSafeEventWrapper<FileMovedEventArgs>();

    public MoveFileRemoteAction(ILoggedUserContext userContext, long fseidToMove, long newParentDirectoryFSEID, bool isVolatile) : base(userContext)
    {
        _fseidToMove = fseidToMove;
        _newParentDirectoryFSEID = newParentDirectoryFSEID;
        _isVolatile = isVolatile;
    }

    public event EventHandler<FileMovedEventArgs> FileMoved
    {
        add { _fileMovedEventAggregator.AddHandler(value); }
        remove { _fileMovedEventAggregator.RemoveHandler(value); }
    }

    protected override void ProceedRequestInternal(PackageOrientedStream stream)
    {
        stream.SendPackage(new MoveFilePackage(_fseidToMove, _newParentDirectoryFSEID, _isVolatile));
        try
        {
            // The reply is read right after the request. An error reply arrives as
            // ErrorPackageRecievedException and is rethrown, so FileMoved is raised only after a
            // successful reply.
            new OperationSuccessfulPackage(stream.ReadPackage());
        }
        catch (ErrorPackageRecievedException)
        {
            throw;
        }
        RaiseFileMoved(new FileMovedEventArgs(_fseidToMove, _newParentDirectoryFSEID));
    }

    protected void RaiseFileMoved(FileMovedEventArgs e)
    {
        _fileMovedEventAggregator.Raise(this, e);
    }
}
