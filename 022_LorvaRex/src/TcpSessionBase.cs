using System;
using System.IO;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.RSync;
using RSyncLib;
using Utils;

/// <summary>
/// A session that runs remote actions one after another on one connection: the first action
/// opens the connection and authenticates it, later ones reuse it until it breaks. A failed action
/// leaves the connection broken, so the next one connects anew.
/// </summary>
internal abstract class TcpSessionBase : RSyncConnectionBase, IRemoteActionSession
{
    private const int DefaultTimeoutInMilliseconds = 5 * 60 * 1000;

    private readonly object _stateLock = new object();
    private readonly ThreadSafeEventWrapper<EventArgs> _actionStateChanged = new ThreadSafeEventWrapper<EventArgs>();
    private RemoteActionSessionState _actionState = RemoteActionSessionState.Created;
    private ConnectionState _connectionState = ConnectionState.NotStarted;
    private volatile bool _isTransferInProgress;

    protected TcpSessionBase(ILoggedUserContext userContext, IUserSessionMaintainer sessionMaintainer, IPEndPointCreator endPointCreator,
        ITcpClientFactory tcpClientFactory, IntProvider uploadRate, IntProvider downloadRate)
        : base(userContext, sessionMaintainer, endPointCreator, tcpClientFactory, uploadRate, downloadRate)
    {
        sendTimeout = DefaultTimeoutInMilliseconds;
        receiveTimeout = DefaultTimeoutInMilliseconds;
    }

    protected bool IsTransferInProgress
    {
        get { return _isTransferInProgress; }
    }

    public RemoteActionSessionState ActionState
    {
        get { lock (_stateLock) return _actionState; }
    }

    public ConnectionState ConnectionState
    {
        get { lock (_stateLock) return _connectionState; }
    }

    public event EventHandler<EventArgs> ActionStateChanged
    {
        add { _actionStateChanged.AddHandler(value); }
        remove { _actionStateChanged.RemoveHandler(value); }
    }

    protected sealed override void InitializeStream(Stream stream)
    {
        HandleStream(stream);
    }

    /// <summary>
    /// Wraps the (TLS, rate limited) connection stream in the package stream the actions use.
    /// </summary>
    protected virtual void HandleStream(Stream stream)
    {
        SetBaseStream(new PackageOrientedStream(stream));
    }

    public void PerformAction(IRemoteAction remoteAction)
    {
        if (remoteAction == null)
            throw new ArgumentNullException("remoteAction");

        SetActionState(RemoteActionSessionState.Preparing);
        remoteAction.PrepareAction();
        try
        {
            if (ConnectionState != ConnectionState.Connected || BaseStream == null)
            {
                SetActionState(RemoteActionSessionState.Connecting);
                EnsureConnected();
                SetActionState(RemoteActionSessionState.Authenticating);
                AuthenticateSession();
                SetConnectionState(ConnectionState.Connected);
            }
            SetActionState(RemoteActionSessionState.Performing);
            _isTransferInProgress = true;
            try
            {
                RunWithErrorHandling(() =>
                {
                    remoteAction.ExecuteAction(this);
                    return true;
                });
            }
            finally
            {
                _isTransferInProgress = false;
            }
            SetActionState(RemoteActionSessionState.Closed);
        }
        catch
        {
            SetConnectionState(ConnectionState.Disconnected);
            SetActionState(RemoteActionSessionState.Closed);
            Break();
            throw;
        }
    }

    public override void Break()
    {
        SetConnectionState(ConnectionState.Disconnected);
        base.Break();
    }

    public override void Dispose()
    {
        SetConnectionState(ConnectionState.Disconnected);
        base.Dispose();
    }

    private void SetConnectionState(ConnectionState state)
    {
        lock (_stateLock)
            _connectionState = state;
    }

    private void SetActionState(RemoteActionSessionState state)
    {
        lock (_stateLock)
            _actionState = state;
        _actionStateChanged.Raise(this, EventArgs.Empty);
    }
}

/// <summary>
/// The session of the transfer queues and of single actions.
/// </summary>
internal sealed class TransferRSyncSession : TcpSessionBase
{
    public TransferRSyncSession(ILoggedUserContext userContext, IUserSessionMaintainer sessionMaintainer, IPEndPointCreator endPointCreator,
        ITcpClientFactory tcpClientFactory, IntProvider uploadRate, IntProvider downloadRate)
        : base(userContext, sessionMaintainer, endPointCreator, tcpClientFactory, uploadRate, downloadRate)
    {
    }
}

/// <summary>
/// Asks the server for a ping answer on a fresh, authenticated connection.
/// </summary>
internal sealed class PingRSyncSession : RSyncConnectionBase, IPingRSyncSession
{
    public PingRSyncSession(ILoggedUserContext userContext, IUserSessionMaintainer sessionMaintainer, IPEndPointCreator endPointCreator,
        ITcpClientFactory tcpClientFactory, IntProvider uploadRate, IntProvider downloadRate)
        : base(userContext, sessionMaintainer, endPointCreator, tcpClientFactory, uploadRate, downloadRate)
    {
    }

    public bool IsRSyncServerAlive()
    {
        try
        {
            EnsureConnected();
            AuthenticateSession();
            return RunWithErrorHandling(() =>
            {
                BaseStream.SendPackage(new RSyncLib.DataPackages.PingPackage());
                new RSyncLib.DataPackages.PingPackage(BaseStream.ReadPackage());
                return true;
            });
        }
        catch (Exception ex)
        {
            Logger.WriteException(UserContext, ex);
            return false;
        }
    }
}
