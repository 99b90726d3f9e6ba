/*
 * Remote action exposing an event that reports successful removal of a file version.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Remove
{
    public interface IRemovePreviousVersionAction : IDisposable, IRemoteAction
    {
        event EventHandler<FileVersionRemovedSuccessfullyEventArgs> FileVersionRemovedSuccessfully;
    }
}
