/*
 * Base class for a client connection to an RSync server. It opens TCP through a factory, wraps the
 * socket in TLS and then in a rate-limited stream, and exposes a package-oriented stream to
 * derived classes. EnsureConnected must run before AuthenticateSession or AuthenticateNaive,
 * because authentication writes to the stream that OpenConnection creates. Work run through
 * RunWithErrorHandling raises RemoteActionEnded on success and on each handled failure. It also
 * turns server error codes and socket failures into typed exceptions. Pause, Resume and Stop share
 * the isPaused flag, which is copied into the event arguments for connection failures.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Exceptions;
using JalraNia.RemoteCommunication.Exceptions.CriticalExceptions;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.RSync;
using LorvaRex.RSync.RemoteActions;
using LorvaRex.RSync.TransferRates;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.Exceptions;
using Utils;
using Utils.Helpers;

abstract partial class RSyncConnectionBase : ITransferRate, INetworkSession, IDisposable {

    /// <summary>
    /// Static, so every instance and every reconnect hands the same validator to the new SslStream.
    /// </summary>
    static readonly RemoteCertificateValidationCallback certificateValidator = CertificateValidator.Validate;

    /// <summary>
    /// Null until OpenConnection calls InitializeStream. Break sets it back to null.
    /// </summary>
    PackageOrientedStream m_PackageStream;

    protected readonly ILoggedUserContext UserContext;

    readonly IPEndPointCreator endPointCreator;
    readonly ITcpClientFactory tcpClientFactory;

    TcpClient tcpClient;
    SslStream sslStream;

    /// <summary>
    /// Null before the first connection, which is why KilobytesPerSecond reports 0 until then.
    /// </summary>
    RateLimitedStream socketStreamWrapper;

    /// <summary>
    /// OpenConnection also sets this, to true while the old client is disposed and back to false
    /// once a new client exists. Break uses it as a guard.
    /// </summary>
    bool isDisposed;
    bool isPaused;
    /// <summary>
    /// Copied onto each new TcpClient in OpenConnection, in milliseconds.
    /// </summary>
    protected int sendTimeout;
    protected int receiveTimeout;

    /// <summary>
    /// Both providers are given to every new RateLimitedStream, so limits are re-read for each
    /// connection.
    /// </summary>
    IntProvider readLimitProvider;
    IntProvider writeLimitProvider;

    IUserSessionMaintainer sessionMaintainer;

    ThreadSafeEventWrapper<RemoteActionEndedEventArgs> remoteActionEnded =
        new ThreadSafeEventWrapper<RemoteActionEndedEventArgs>();

    public PackageOrientedStream BaseStream {
        get { return m_PackageStream; }
    }

    protected void SetBaseStream(PackageOrientedStream value) {
        m_PackageStream = value;
    }

    /// <summary>
    /// The sum of the current read and write rates. For example, 120 KB/s read plus 30 KB/s write
    /// reports 150.
    /// </summary>
    public float KilobytesPerSecond {
        get {
            if (socketStreamWrapper == null)
                return 0;

            return socketStreamWrapper.GetReadTransferRate().KilobytesPerSecond +
                   socketStreamWrapper.GetWriteTransferRate().KilobytesPerSecond;
        }
    }

    /// <summary>
    /// Every call opens a fresh connection, because OpenConnection disposes any existing TLS stream
    /// and client first.
    /// </summary>
    protected void EnsureConnected() {
        RunWithErrorHandling(OpenConnection);
    }

    /// <summary>
    /// Virtual, so a derived class can wrap the rate-limited stream differently before it becomes
    /// BaseStream.
    /// </summary>
    protected virtual void InitializeStream(Stream p_stream) {
        SetBaseStream(new PackageOrientedStream(p_stream));
    }

    protected void SendProtocolVersion() {
        // This fixed value is sent at the start of every authentication exchange, before any
        // credentials.
        m_PackageStream.SendProtocolVersion(10);
    }

    protected void AuthenticateSession() {
        RunWithErrorHandling(Authenticate);
    }

    /// <summary>
    /// Authenticates with the machine SID and a password instead of a session ID. Any error reply
    /// is mapped by RunWithErrorHandling.
    /// </summary>
    protected void AuthenticateNaive(string p_naivePassword) {
        RunWithErrorHandling<bool>(() => {
            SendProtocolVersion();
            m_PackageStream.SendPackage(new NaiveAuthenticationDataPackage(
                                            WindowsPrincipalHelper.MachineSid, p_naivePassword));

            try {
                new OperationSuccessfulPackage(m_PackageStream.ReadPackage());
            } catch (ErrorPackageRecievedException) {
                throw;
            }

            return true;
        });
    }

    /// <summary>
    /// The inner try handles failures of the request itself. The outer try catches
    /// ConnectionLostException and ProxyException, including the ConnectionLostException thrown by
    /// the inner handlers. So a socket-level failure raises RemoteActionEnded twice: once with the
    /// raw exception and once with the wrapper.
    /// </summary>
    protected T RunWithErrorHandling<T>(OperationDelegate<T> request) {
        // Each catch path below throws, so this default is never returned; a result is returned
        // only after request succeeds.
        T result = default(T);

        try {
            try {
                result = request();
                OnRemoteActionEnded(new RemoteActionEndedEventArgs());
            } catch (ErrorPackageRecievedException e) {
                ErrorInfoPackage errPackage = e.RecievedPackage;
                Exception exceptionToSend;
                // Maps the server's error code to a typed exception that wraps the original. For
                // example, FileLocked and FileInLock both become FileLockedException, and
                // FileSizeExceed and FileSizeMismatch both become FileSizeExceededException.
                switch (errPackage.ErrorCode) {
                    case ErrorCodes.AuthenticationNeeded:
                        exceptionToSend = new AuthenticationException(e);
                        break;
                    case ErrorCodes.AccessDenied:
                        exceptionToSend = new AuthorizationException(e);
                        break;
                    case ErrorCodes.AccountDeactivated:
                        exceptionToSend = new OperationNotPermittedException(e);
                        break;

                    case ErrorCodes.FileLocked:
                    case ErrorCodes.FileInLock:
                        exceptionToSend = new FileLockedException(e);
                        break;
                    case ErrorCodes.ClientNotAuthorizedToOperateWithFile:
                        exceptionToSend = new FileAccessDeniedException(e);
                        break;
                    case ErrorCodes.QuotaExceeded:
                        exceptionToSend = new QuotaExceededException(e);
                        break;
                    case ErrorCodes.FileNotFoundOnStorageServer:
                        exceptionToSend = new FileNotFoundOnStorageException(e);
                        break;
                    case ErrorCodes.FileVersionNotFoundException:
                        exceptionToSend = new FileVersionNotFoundException(e);
                        break;
                    case ErrorCodes.FileAlreadyExists:
                        exceptionToSend = new FileAlreadyExistsException(e);
                        break;
                    case ErrorCodes.AccountSubscriptionExpired:
                        exceptionToSend = new AccountExpiredException(e);
                        break;
                    case ErrorCodes.ConcurrentSharingAndSynchronizationException:
                        exceptionToSend = new ConcurrentSharingAndSynchronizationException(e);
                        break;
                    case ErrorCodes.CannotShareToSelfException:
                        exceptionToSend = new CannotShareToSelfException(e);
                        break;
                    case ErrorCodes.SharingTwoFilesWithEqualNameToOneUserException:
                        exceptionToSend = new CannotShareTwoFilesWithEqualNameToOneUserException(e);
                        break;
                    case ErrorCodes.FileUnderVersionControl:
                        exceptionToSend = new FileIsUnderVersionControlException(e);
                        break;
                    case ErrorCodes.DatabaseBackupInfoNotFound:
                        exceptionToSend = new DatabaseBackupInfoNotFoundException(e);
                        break;
                    case ErrorCodes.ScheduleNotFound:
                        exceptionToSend = new ScheduleNotFoundException(e);
                        break;
                    case ErrorCodes.RecursiveDeleteNotSupported:
                        exceptionToSend = new RecursiveDeleteNotSupportedException(e);
                        break;
                    case ErrorCodes.FileRevisionMismatchException:
                        exceptionToSend = new FileRevisionMismatchException(e);
                        break;
                    case ErrorCodes.FileHashInconsistent:
                        exceptionToSend = new FileHashInconsistentException(e);
                        break;
                    case ErrorCodes.FileSizeExceed:
                    case ErrorCodes.FileSizeMismatch:
                        exceptionToSend = new FileSizeExceededException(e);
                        break;
                    case ErrorCodes.DatabaseBackupsNumberLimitExceed:
                        exceptionToSend = new DatabaseBackupsNumberExceededException(e);
                        break;

                    // These codes share the default branch's check. A code defined in ErrorCodes
                    // becomes RSyncServerInternalException. A numeric code outside the enum, as
                    // read off the wire, becomes UnknownServerErrorCodeException.
                    case ErrorCodes.BadBaseHash:
                    case ErrorCodes.AuthCookieValidationFailed:
                    case ErrorCodes.GeneralFileOperationError:
                    case ErrorCodes.FileDiffCalculationCancelled:
                    case ErrorCodes.FileTooLargeForVersionControl:
                    case ErrorCodes.VersionCleanupError:
                    case ErrorCodes.FileTransferFailure:
                    case ErrorCodes.FileReassembleFailure:
                    case ErrorCodes.FileSending:
                    case ErrorCodes.FileEnumeratingSending:
                    case ErrorCodes.VersionControlDiffBuildingError:
                    case ErrorCodes.UnknownPackageRecieved:
                    case ErrorCodes.UnknownAction:
                    case ErrorCodes.InvalidParameter:
                    case ErrorCodes.ExpectedOtherPackageType:
                    case ErrorCodes.ChreckSumInconsistent:
                    case ErrorCodes.ActionNotInitialized:
                    case ErrorCodes.InvalidPath:
                    case ErrorCodes.StorageServerInternalFault:
                    case ErrorCodes.RSyncServerInternalFault:
                    case ErrorCodes.UserSessionError:
                    case ErrorCodes.OtherUserIsCopying:
                        if (Enum.IsDefined(typeof(ErrorCodes), errPackage.ErrorCode))
                            exceptionToSend = new RSyncServerInternalException(e);
                        else
                            exceptionToSend = new UnknownServerErrorCodeException(e);
                        break;
                    default:
                        if (Enum.IsDefined(typeof(ErrorCodes), errPackage.ErrorCode))
                            exceptionToSend = new RSyncServerInternalException(e);
                        else
                            exceptionToSend = new UnknownServerErrorCodeException(e);
                        break;
                }
                // Server error replies are always reported as not paused and user-caused, whatever
                // isPaused currently holds.
                bool isRaisedWhilePausing = false;
                bool isUserRequestCaused = true;
                OnRemoteActionEnded(new RemoteActionEndedEventArgs(
                                        exceptionToSend, isRaisedWhilePausing, isUserRequestCaused));
                throw exceptionToSend;
            } catch (ActionFailedException canceled) {
                // The user-caused flag is set only when the inner cause is a connection-type
                // exception. The event carries that inner cause, while the original exception is
                // rethrown unchanged.
                bool isConnectionProblemExceptionWasCaused =
                    canceled.GetInnerException() is SocketException ||
                    canceled.GetInnerException() is StreamEndedUnexpectedlyException ||
                    canceled.GetInnerException() is ConnectionOpeningException;
                OnRemoteActionEnded(
                    new RemoteActionEndedEventArgs(
                        canceled.GetInnerException(), isPaused, isConnectionProblemExceptionWasCaused));
                throw;
            } catch (IOException e) {
                // An IOException with a socket cause counts as a lost connection and is rethrown
                // wrapped. Any other IOException is reported with the flag true and rethrown as it
                // is.
                if (e.InnerException is SocketException) {
                    OnRemoteActionEnded(new RemoteActionEndedEventArgs(e, isPaused, false));
                    throw new ConnectionLostException(e);
                }
                // other IO exception, hmm.
                OnRemoteActionEnded(new RemoteActionEndedEventArgs(e, isPaused, true));
                throw;
            } catch (SocketException e) {
                OnRemoteActionEnded(new RemoteActionEndedEventArgs(e, isPaused, false));
                throw new ConnectionLostException(e);
            } catch (StreamEndedUnexpectedlyException e) {
                OnRemoteActionEnded(new RemoteActionEndedEventArgs(e, isPaused, false));
                throw new ConnectionLostException(e);
            } catch (ConnectionOpeningException e) {
                OnRemoteActionEnded(new RemoteActionEndedEventArgs(e, isPaused, false));
                throw new ConnectionLostException(e);
            }
        } catch (ConnectionLostException e) {
            OnRemoteActionEnded(new RemoteActionEndedEventArgs(e, isPaused, false));
            throw;
        } catch (ProxyException e) {
            OnRemoteActionEnded(new RemoteActionEndedEventArgs(e, isPaused, false));
            throw;
        }

        return result;
    }

    public event EventHandler<RemoteActionEndedEventArgs> RemoteActionEnded {
        add { remoteActionEnded.AddHandler(value); }
        remove { remoteActionEnded.RemoveHandler(value); }
    }

    protected virtual void OnRemoteActionEnded(RemoteActionEndedEventArgs e) {
        remoteActionEnded.Raise(this, e);
    }

    /// <summary>
    /// Sends OK. A socket-caused IOException is logged and swallowed; any other IOException is
    /// rethrown.
    /// </summary>
    protected void SendOkLogged() {
        try {
            BaseStream.SendOk();
        } catch (IOException fatalException) {
            if (!(fatalException.InnerException is SocketException))
                throw;

            Logger.WriteException(UserContext, fatalException);
        }
    }

    /// <summary>
    /// Acts only on a live, undisposed, connected socket. It first closes and clears the package
    /// stream, then shuts down both directions of the socket. Failures are logged rather than
    /// thrown, and a SocketException also logs its native error code.
    /// </summary>
    public virtual void Break() {
        if (!isDisposed && tcpClient != null && tcpClient.Client.Connected) {
            if (BaseStream != null) {
                try {
                    BaseStream.Close();
                    SetBaseStream(null);
                } catch (Exception ex) {
                    Logger.WriteException(UserContext, ex);
                }
            }

            try {
                tcpClient.Client.Shutdown(SocketShutdown.Both);
            } catch (SocketException ex) {
                Logger.WriteException(UserContext, ex);
                Logger.WriteText(
                    UserContext, LorvaRex.Properties.Texts.ConnectionShutdownException, ex.NativeErrorCode);
            }
        }
    }

    /// <summary>
    /// In the base class this is the same as Break. Derived classes can add transfer cancellation.
    /// </summary>
    public virtual void BreakAndCancelTransfer() {
        Break();
    }

    /// <summary>
    /// The flag is set before Break, so failures from the interrupted operation are reported with
    /// paused set to true.
    /// </summary>
    public virtual void Pause() {
        isPaused = true;
        Break();
    }

    /// <summary>
    /// Only clears the flag. The connection is reopened the next time EnsureConnected runs.
    /// </summary>
    public virtual void Resume() {
        isPaused = false;
    }

    /// <summary>
    /// Also marks the connection as paused, so failures after stopping are reported as happening
    /// while paused.
    /// </summary>
    public virtual void Stop() {
        isPaused = true;
        BreakAndCancelTransfer();
    }

    /// <summary>
    /// Once isDisposed is set, Break does nothing.
    /// </summary>
    public virtual void Dispose() {
        if (sslStream != null)
            sslStream.Dispose();
        if (tcpClient != null)
            ((IDisposable)tcpClient).Dispose();
        if (!isDisposed)
            isDisposed = true;
    }

    /// <summary>
    /// Resolves the endpoint fresh on every call. Any failure while creating the client, setting
    /// timeouts or completing the TLS handshake is wrapped in ConnectionOpeningException, which
    /// RunWithErrorHandling turns into ConnectionLostException.
    /// </summary>
    bool OpenConnection() {
        if (sslStream != null)
            sslStream.Dispose();
        if (tcpClient != null) {
            ((IDisposable)tcpClient).Dispose();
            isDisposed = true;
        }

        RSyncEndPoint endpoint = endPointCreator();
        try {
            TcpClient tempTcpClient = tcpClientFactory.CreateTcpClient(
                endpoint.IPEndPoint.Address.ToString(), endpoint.IPEndPoint.Port);
            // Assigned only after the factory succeeds. If the factory throws, tcpClient still
            // refers to the disposed old client and isDisposed stays true.
            tcpClient = tempTcpClient;
            tcpClient.SendTimeout = sendTimeout;
            tcpClient.ReceiveTimeout = receiveTimeout;
            isDisposed = false;

            sslStream = new SslStream(tcpClient.GetStream(), false, certificateValidator);
            // Fixes the protocol to SslProtocols.Tls, sends no client certificates and skips the
            // revocation check. The server certificate is judged only by certificateValidator.
            sslStream.AuthenticateAsClient(
                endpoint.HostAddress, null, SslProtocols.Tls, false);
        } catch (Exception e) {
            throw new ConnectionOpeningException(e);
        }

        // Built outside the try, so errors here are not wrapped as ConnectionOpeningException.
        socketStreamWrapper = new RateLimitedStream(sslStream, writeLimitProvider, readLimitProvider);
        InitializeStream(socketStreamWrapper);

        return true;
    }

    /// <summary>
    /// Tries session authentication and retries once if the server answers AuthenticationNeeded.
    /// The retry renews the local session, reconnects, then resends the version and the new session
    /// ID. A second failure, or any other error code, goes to the enclosing RunWithErrorHandling
    /// for mapping.
    /// </summary>
    bool Authenticate() {
        SendProtocolVersion();
        m_PackageStream.SendPackage(new SessionAuthenticationDataPackage(sessionMaintainer.LocalSessionId));

        try {
            new OperationSuccessfulPackage(m_PackageStream.ReadPackage());
        } catch (ErrorPackageRecievedException ex) {
            if (ex.RecievedPackage.ErrorCode == ErrorCodes.AuthenticationNeeded) {

                sessionMaintainer.RenewLocalSession();

                // Reconnects before the retry. This nested call runs through RunWithErrorHandling,
                // so it raises its own RemoteActionEnded.
                EnsureConnected();

                SendProtocolVersion();
                m_PackageStream.SendPackage(new SessionAuthenticationDataPackage(sessionMaintainer.LocalSessionId));

                new OperationSuccessfulPackage(m_PackageStream.ReadPackage());
            } else {
                throw;
            }
        }

        return true;
    }

    protected delegate T OperationDelegate<T>();

    /// <summary>
    /// Supplies the current read or write limit that RateLimitedStream applies.
    /// </summary>
    public delegate int IntProvider();
}
