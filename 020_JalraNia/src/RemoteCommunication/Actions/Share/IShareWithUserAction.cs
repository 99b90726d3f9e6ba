/*
 * Remote action exposing an event for a file shared with one user.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Share
{
    public interface IShareWithUserAction : IDisposable, IRemoteAction
    {
        event EventHandler<FileSharedWithUserEventArgs> FileSharedWithUser;
    }
}
