/*
 * Remote action exposing an event raised when version control is successfully turned on.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.VersionControl
{
    public interface ITurnOnVersionControlAction : IDisposable, IRemoteAction
    {
        event EventHandler<VersionControlTurnedOnSuccessfullyEventArgs> VersionControlTurnedOnSuccessfully;
    }
}
