/*
 * Remote action exposing an event raised when a file rename succeeds.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Modify
{
    public interface IChangeFileNameAction : IDisposable, IRemoteAction
    {
        event EventHandler<FileNameChangedSuccessfullyEventArgs> FileNameChangedSuccessfully;
    }
}
