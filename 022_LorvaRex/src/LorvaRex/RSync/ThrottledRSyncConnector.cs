/*
 * Creates the RSync network sessions for transfers, reports, pings and chunk downloads. Each
 * session gets the user context, the session maintainer, the TCP client factory, a callback that
 * builds the endpoint, and two callbacks that read the current upload and download limits. The
 * server address comes from IServersAddressing and is resolved again whenever it raises a change
 * for AddressName.RSync. ChangeAddress and Create_IPEndPoint share dataLocker, so the host, port
 * and IP always come from the same address string. Every session created here reports its end to
 * SessionRemoteActionEnded, which reduces the results to alive/dead transitions and raises
 * RemoteConnectionStateChanged through a static queue shared by all instances.
 */
using System;
using System.Net;
using System.Threading;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.RSync;
using Utils;
using Utils.Threading;

namespace LorvaRex.RSync
{
  public class ThrottledRSyncConnector : IRSyncConnector
  {
    #region Fields

    /// <summary>
    /// Static, so state-change notifications from every connector instance pass through one shared
    /// queue instead of one per connector.
    /// </summary>
    private static readonly SimpleOneThreadPool threadPool = new SimpleOneThreadPool(typeof(ThrottledRSyncConnector).Name); // static queue for all throttled connectors

    /// <summary>
    /// Guards only lastCallResult in SessionRemoteActionEnded; the server address fields are
    /// guarded by dataLocker instead.
    /// </summary>
    private readonly object _lock = new object();

    // for connection status monitoring
    private readonly object dataLocker = new object(); // to guard data fields
    private readonly ThreadSafeEventWrapper<RemoteConnectionStateChangedEventArgs> remoteConnectionStateChanged = new ThreadSafeEventWrapper<RemoteConnectionStateChangedEventArgs>();
    private readonly ITcpClientFactory tcpClientFactory;

    /// <summary>
    /// Last reported reachability. It starts true, so the first failed session counts as a
    /// transition and raises an event, while a first success raises none.
    /// </summary>
    private bool lastCallResult = true;
    private int transferRateLimitInBytesPerSecondDownload;
    private int transferRateLimitInBytesPerSecondUpload;
    private readonly ILoggedUserContext userContext;
    private readonly IServersAddressing serversAddressing;
    private IPAddress ibardServerAddress;
    private string ibardServerHost;
    private int ibardServerPort;
    private readonly IUserSessionMaintainer sessionMaintainer;

    private string _sid;

    #endregion

    #region Constructors

    public ThrottledRSyncConnector(ILoggedUserContext ctx, string sid, ITcpClientFactory tcpClientFactory, IServersAddressing serversAddressing, IUserSessionMaintainer sessionMaintainer)
    {
      Sid = sid;
      this.lastCallResult = true;
      this.tcpClientFactory = tcpClientFactory;
      this.userContext = ctx;
      this.sessionMaintainer = sessionMaintainer;
      this.serversAddressing = serversAddressing;
      // Only RSync address changes trigger a new resolution; this handler is never detached here.
      this.serversAddressing.AddressesChanged += (e, t) =>
        {
          if (t.AddressName == AddressName.RSync)
            this.ChangeAddress();
        };

      // Resolves the address once now, so the endpoint fields are set before any session can call
      // Create_IPEndPoint.
      this.ChangeAddress();
    }

    /// <summary>
    /// Same as the first constructor but with no user context, so userContext stays null and
    /// sessions created by this instance receive null.
    /// </summary>
    public ThrottledRSyncConnector(string sid, ITcpClientFactory tcpClientFactory, IServersAddressing serversAddressing, IUserSessionMaintainer sessionMaintainer)
    {
      Sid = sid;
      this.lastCallResult = true;
      this.tcpClientFactory = tcpClientFactory;
      this.sessionMaintainer = sessionMaintainer;
      this.serversAddressing = serversAddressing;
      this.serversAddressing.AddressesChanged += (e, t) =>
        {
          if (t.AddressName == AddressName.RSync)
            this.ChangeAddress();
        };

      this.ChangeAddress();
    }

    public string Sid { get => this._sid; private set => this._sid = value; }

    #endregion

    #region Reconnecting

    /// <summary>
    /// Takes the next RSync address in "host:port" form and stores its host, port and IP together
    /// under dataLocker.
    /// </summary>
    public void ChangeAddress()
    {
      lock (this.dataLocker)
      {
        string newAddr = this.serversAddressing.NextAddress(AddressName.RSync);
        string[] splitted = newAddr.Split(':');
        this.ibardServerHost = splitted[0];
        this.ibardServerPort = int.Parse(splitted[1]);
        IPAddress ip;
        if (IPAddress.TryParse(this.ibardServerHost, out ip))
          this.ibardServerAddress = ip;
        else
        {
          // A host name goes through DNS, and only the first address returned is used.
          var ipHost = Dns.GetHostEntry(this.ibardServerHost);
          this.ibardServerAddress = ipHost.AddressList[0];
        }

        Logger.WriteText("RSyncConnector : changed RSync server address to " + ibardServerHost + ":" + ibardServerPort);
      }
    }

    /// <summary>
    /// The delegate wraps Create_IPEndPoint, so each call reads whatever address is current at that
    /// moment.
    /// </summary>
    private IPEndPointCreator IPEndPointCreator { get { return this.Create_IPEndPoint; } }

    #endregion

    #region IRSyncConnector Members

    /// <summary>
    /// Write-only. The sessions read this value through their lambdas, so a change also applies to
    /// sessions that already exist.
    /// </summary>
    public int UploadLimitInBytesPerSecond
    {
      set { transferRateLimitInBytesPerSecondUpload = value; }
    }

    public int DownloadLimitInBytesPerSecond
    {
      set { transferRateLimitInBytesPerSecondDownload = value; }
    }

    public IRemoteActionSession CreateIBardDownloadRSyncSession()
    {
      // Every Create method hands over the same pair of lambdas, upload limit first and download
      // limit second.
      IRemoteActionSession session = new TransferRSyncSession(
        userContext,
        this.sessionMaintainer,
        IPEndPointCreator,
        tcpClientFactory,
        () => transferRateLimitInBytesPerSecondUpload,
        () => transferRateLimitInBytesPerSecondDownload
        );
      session.RemoteActionEnded += SessionRemoteActionEnded;

      return session;
    }

    public IRemoteActionSession CreateIBardUploadRSyncSession()
    {
      IRemoteActionSession session = new BreakableTransferStream(
        this.userContext,
        this.sessionMaintainer,
        IPEndPointCreator,
        tcpClientFactory,
        () => transferRateLimitInBytesPerSecondUpload,
        () => transferRateLimitInBytesPerSecondDownload
        );
      session.RemoteActionEnded += SessionRemoteActionEnded;

      return session;
    }

    public IRemoteActionSession CreateNoTimeoutSingleActionSession()
    {
      IRemoteActionSession session = new DefaultTcpSession(
        this.userContext,
        this.sessionMaintainer,
        IPEndPointCreator,
        tcpClientFactory,
        () => transferRateLimitInBytesPerSecondUpload,
        () => transferRateLimitInBytesPerSecondDownload
        );
      session.RemoteActionEnded += SessionRemoteActionEnded;

      return session;
    }

    public IReportRSyncSession CreateReportSession()
    {
      IReportRSyncSession session = new ReportingNetworkSession(
        this.userContext,
        this.sessionMaintainer,
        IPEndPointCreator,
        tcpClientFactory,
        () => transferRateLimitInBytesPerSecondUpload,
        () => transferRateLimitInBytesPerSecondDownload
        );
      session.RemoteActionEnded += SessionRemoteActionEnded;

      return session;
    }

    public IRemoteActionSession CreateSingleActionSession()
    {
      IRemoteActionSession session = new TransferRSyncSession(
        this.userContext,
        this.sessionMaintainer,
        IPEndPointCreator,
        tcpClientFactory,
        () => transferRateLimitInBytesPerSecondUpload,
        () => transferRateLimitInBytesPerSecondDownload
        );
      session.RemoteActionEnded += SessionRemoteActionEnded;

      return session;
    }

    #endregion

    #region Events

    public event EventHandler<RemoteConnectionStateChangedEventArgs> RemoteConnectionStateChanged
    {
      add { remoteConnectionStateChanged.AddHandler(value); }
      remove { remoteConnectionStateChanged.RemoveHandler(value); }
    }

    protected virtual void OnRemoteConnectionStateChanged(RemoteConnectionStateChangedEventArgs e)
    {
      remoteConnectionStateChanged.Raise(this, e);
    }

    /// <summary>
    /// Runs when any session built here ends. It raises a state change only when the reachability
    /// differs from lastCallResult, and ignores endings the user chose.
    /// </summary>
    private void SessionRemoteActionEnded(object sender, RemoteActionEndedEventArgs e)
    {
      if (e == null)
        throw new ArgumentNullException();

      bool lockTaken = false;

      try
      {
        // The ref lockTaken form lets finally release _lock only if it was actually acquired.
        Monitor.Enter(_lock, ref lockTaken);

        // Trace: lastCallResult is true and a session ends with IsRemoteHostAlive false and
        // UserDecision false. Then true ^ false is true, the negation is false, and the code
        // carries on. A second failure gives false ^ false, so it returns and no duplicate event
        // is raised.
        if (e.UserDecision || !(e.IsRemoteHostAlive ^ lastCallResult))
          return;

        if (!e.UserDecision)
        {
          if (lastCallResult || e.IsRemoteHostAlive)
          {
            if (e.InnerException != null)
              Logger.WriteException(userContext, e.InnerException);
          }
        }

        // The new state must be stored before the lock is released, or a concurrent ending could
        // report the same transition twice.
        lastCallResult = e.IsRemoteHostAlive;
        // The event is queued instead of raised inline, so handlers never run while _lock is held.
        // The lambda captures e to read its alive flag later.
        threadPool.QueueWorkItem(() => OnRemoteConnectionStateChanged(new RemoteConnectionStateChangedEventArgs(e.IsRemoteHostAlive)));
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(_lock);
      }

    }

    #endregion

    #region End point

    /// <summary>
    /// Runs under dataLocker, so a ChangeAddress running at the same time can never mix an old IP
    /// with a new port.
    /// </summary>
    private RSyncEndPoint Create_IPEndPoint()
    {
      lock (this.dataLocker)
        return new RSyncEndPoint(new System.Net.IPEndPoint(this.ibardServerAddress, this.ibardServerPort), this.ibardServerHost);
    }

    #endregion

    #region Transfer rate

    /// <summary>
    /// The default and ping rates both return the upload limit; only
    /// GetDownloadTransferRateLimitInBytesPerSecond returns the download limit.
    /// </summary>
    private int GetDefaultTransferRateLimitInBytesPerSecond()
    {
      return transferRateLimitInBytesPerSecondUpload;
    }

    private int GetDownloadTransferRateLimitInBytesPerSecond()
    {
      return transferRateLimitInBytesPerSecondDownload;
    }

    private int GetPingTransferRateLimitInBytesPerSecond()
    {
      return transferRateLimitInBytesPerSecondUpload;
    }

    #endregion

    public IGetFileChunkRSyncSession CreateDefaultGetFileChunkRSyncSession(IFileSystemHandle transferredItemHandle, uint transferId, IStreamDecoratorProviderFactory factory)
    {
      // The stream decorator provider is chosen from the transferred element's Encryption setting.
      var provider = factory.GetProvider(transferredItemHandle.GetElement().Encryption);
      IGetFileChunkRSyncSession session = new ChunkDownloadSession(this.userContext, this.sessionMaintainer, IPEndPointCreator, transferredItemHandle, transferId, provider, tcpClientFactory, GetDefaultTransferRateLimitInBytesPerSecond, GetDownloadTransferRateLimitInBytesPerSecond);
      session.RemoteActionEnded += SessionRemoteActionEnded;
      return session;
    }

    public IPingRSyncSession CreatePingSession()
    {
      IPingRSyncSession session = new PingRSyncSession(
        this.userContext,
        this.sessionMaintainer,
        IPEndPointCreator,
        tcpClientFactory,
        GetPingTransferRateLimitInBytesPerSecond,
        GetDownloadTransferRateLimitInBytesPerSecond
        );
      session.RemoteActionEnded += SessionRemoteActionEnded;

      return session;
    }
  }
}
