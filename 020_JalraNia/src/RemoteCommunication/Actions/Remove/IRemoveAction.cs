/*
 * Remote action exposing an event that reports successful removal of items.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Remove
{
    public interface IRemoveAction : IDisposable, IRemoteAction
    {
        event EventHandler<ItemRemovedSuccessfullyEventArgs> ItemRemovedSuccessfully;
    }
}
