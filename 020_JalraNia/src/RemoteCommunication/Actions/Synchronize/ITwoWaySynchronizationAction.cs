/*
 * Remote action that also exposes a revision number as a long.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Synchronize
{
    public interface ITwoWaySynchronizationAction : IDisposable, IRemoteAction
    {
        long Revision { get; } 
    }

    
}
