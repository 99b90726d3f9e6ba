/*
 * Remote action exposing an event for an added synchronization root, with its own event-arguments
 * type.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Synchronize
{
    public interface IAddSynchronizationRootAction : IDisposable, IRemoteAction
    {
         event EventHandler<SynchronizationRootAddedEventArgs> SynchronizationRootAdded;
    }
}
