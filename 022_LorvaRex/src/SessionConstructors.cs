using JalraNia.RemoteCommunication;
using LorvaRex.RSync;
using Utils;

internal sealed partial class BreakableTransferStream
{
    public BreakableTransferStream(ILoggedUserContext userContext, IUserSessionMaintainer sessionMaintainer, IPEndPointCreator endPointCreator,
        ITcpClientFactory tcpClientFactory, IntProvider uploadRate, IntProvider downloadRate)
        : base(userContext, sessionMaintainer, endPointCreator, tcpClientFactory, uploadRate, downloadRate)
    {
    }
}

internal sealed partial class ReportingNetworkSession
{
    public ReportingNetworkSession(ILoggedUserContext userContext, IUserSessionMaintainer sessionMaintainer, IPEndPointCreator endPointCreator,
        ITcpClientFactory tcpClientFactory, IntProvider uploadRate, IntProvider downloadRate)
        : base(userContext, sessionMaintainer, endPointCreator, tcpClientFactory, uploadRate, downloadRate)
    {
    }
}
