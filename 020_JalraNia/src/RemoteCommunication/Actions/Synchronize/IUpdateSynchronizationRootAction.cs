/*
 * Remote action exposing the root node's id on the server.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Synchronize
{
    public interface IUpdateSynchronizationRootAction : IDisposable, IRemoteAction
    {
        long RootNodeIdOnServer { get; }
    }
}
