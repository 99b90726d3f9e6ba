using System;

namespace JalraNia.RemoteCommunication.Actions.Synchronize
{
    /// <summary>
    /// Tells the server that the transfer group has started to act on a synchronization
    /// satisfaction need.
    /// </summary>
    public interface ISSNActRemoteAction : IRemoteAction
    {
    }
}
