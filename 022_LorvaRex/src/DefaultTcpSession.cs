/*
 * A TCP session that hands every constructor argument unchanged to TcpSessionBase; its only
 * behaviour of its own is setting the base receiveTimeout field to zero.
 */
using System.Net.Sockets;
using JalraNia.Configuration;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.RSync;
using Utils;


internal sealed class DefaultTcpSession : TcpSessionBase
{
    #region Constructors and Destructor
    public DefaultTcpSession(ILoggedUserContext clientContext, JalraNia.RemoteCommunication.IUserSessionMaintainer mainSession, IPEndPointCreator ipEndPointCreator, JalraNia.RemoteCommunication.ITcpClientFactory tcpClientCreator, RSyncConnectionBase.IntProvider onStart, RSyncConnectionBase.IntProvider onStop)
        : base(clientContext, mainSession, ipEndPointCreator, tcpClientCreator, onStart, onStop)
    {
        // Zero overrides whatever receive timeout TcpSessionBase would otherwise use; the meaning
        // of zero is decided by the base class.
        receiveTimeout = 0;
    }
    #endregion
}
