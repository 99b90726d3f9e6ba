/*
 * Remote action exposing an event for a file unshared with one user.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Share
{
    public interface IUnshareWithUserAction : IDisposable, IRemoteAction
    {
        event EventHandler<FileUnsharedWithUserEventArgs> FileUnsharedWithUser;
    }
}
