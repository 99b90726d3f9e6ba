/*
 * Upload action adding an IdAssigned event for the newly created element.
 */
using System;


namespace JalraNia.RemoteCommunication.Actions.Upload
{
    public interface IAddRemoteAction : IDisposable, IRemoteAction, IUploadRemoteAction
    {
        event EventHandler<IdAssignedEventArgs> IdAssigned;
    }
}
