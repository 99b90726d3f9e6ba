/*
 * Remote action exposing an event raised when version control is successfully turned off.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.VersionControl
{
    public interface ITurnOffVersionControlAction : IDisposable, IRemoteAction
    {
        event EventHandler<VersionControlTurnedOffSuccessfullyEventArgs> VersionControlTurnedOffSuccessfully;
    }
}
