using System;

namespace JalraNia.RemoteCommunication.Actions.Synchronize
{
    /// <summary>
    /// Tells the server that the transfer group has fulfilled a synchronization satisfaction need.
    /// </summary>
    public interface ISSNFulfillmentRemoteAction : IRemoteAction
    {
    }
}
