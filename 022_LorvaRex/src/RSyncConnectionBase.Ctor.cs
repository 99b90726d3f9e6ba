using JalraNia.RemoteCommunication;
using LorvaRex.RSync;
using Utils;

abstract partial class RSyncConnectionBase
{
    /// <summary>
    /// A connection opens lazily (EnsureConnected) to the end point that the creator gives at that
    /// moment; the providers give the upload and download limits in bytes per second, 0 for none.
    /// </summary>
    protected RSyncConnectionBase(ILoggedUserContext userContext, IUserSessionMaintainer sessionMaintainer, IPEndPointCreator endPointCreator,
        ITcpClientFactory tcpClientFactory, IntProvider uploadRate, IntProvider downloadRate)
    {
        UserContext = userContext;
        this.sessionMaintainer = sessionMaintainer;
        this.endPointCreator = endPointCreator;
        this.tcpClientFactory = tcpClientFactory;
        writeLimitProvider = uploadRate;
        readLimitProvider = downloadRate;
    }
}
