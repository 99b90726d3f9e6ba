/*
 * Remote action exposing an event for a removed synchronization root.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Synchronize
{
    public interface IRemoveSynchronizationRootAction : IDisposable, IRemoteAction
    {
         event EventHandler<SynchronizationRootRemovedEventArgs> SynchronizationRootRemoved;
    }
}
