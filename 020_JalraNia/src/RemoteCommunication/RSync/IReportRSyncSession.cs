/*
 * Network session that performs a remote action without authentication, given a product code.
 */
using System;
using JalraNia.RemoteCommunication.Actions;

namespace JalraNia.RemoteCommunication.RSync
{
    public interface IReportRSyncSession : IDisposable, INetworkSession
    {
        void PerformActionWithoutAuthentication(IRemoteAction remoteAction, String productCode);
    }
}
