/*
 * Remote action exposing an event for a file unshared with all users.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Share
{
    public interface IUnshareWithAllUsersAction : IDisposable, IRemoteAction
    {
        event EventHandler<FileUnsharedWithAllUsersEventArgs> FileUnsharedWithAllUsers;
    }

}
