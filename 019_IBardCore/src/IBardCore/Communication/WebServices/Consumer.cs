/*
 * Client for the remote backup service: it logs a user on through the SSO client, keeps the web
 * service session alive, and serves profile, account, file, sharing and database backup queries
 * over two OnlineBackupBean proxies and a CSM client. Most queries pass through a stack of
 * wrappers. wrapIntoSessionKeeperRW binds the request to wsClient. WrapIntoSessionKeeper renews
 * the session on InvalidSessionException and turns network failures into ConnectionLostException.
 * WrapIntoTryCatchBlocks retries up to three times, rotating the service address, and maps the
 * response error code to an exception. Ordinary calls and logons hold a shared read lock, while
 * ChangePassword holds the write lock. Connection state events are queued only when the state
 * flips, and the session-bound members read SSOSession, nextLoginCredentials and the account
 * caches that LogOn fills in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalraNia.RemoteCommunication;
using Utils;
using Utils.Helpers;
using Utils.Translation;
using JalraNia.RemoteCommunication.Exceptions;
using JalraNia.RemoteCommunication.Exceptions.CriticalExceptions;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using System.Web.Services.Protocols;
using IBardCore.Communication.WebServices.Wrappers;
using System.Net.Sockets;
using System.Net;
using IBardCore.ClientVersion;
using IBardCore.OnlineBackup;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using RalvoRix.Paths;
using JalraNia.RemoteCommunication.CSM;
using Dalnerix.SSO.Client;
using Dalnerix.SSO.Client.Communication.Responses.SSO;
using Utils.Threading;
using IBardCore.Communication.WebServices.Wrappers.SQLServerDatabaseBackup;
using IBardCore.CacheStructures;

namespace IBardCore.Communication.WebServices
{
    /// <summary>
    /// Implements several provider interfaces over one shared session. Deriving from
    /// MarshalByRefObject lets instances be used by reference across application domain boundaries.
    /// </summary>
    public sealed class Consumer : MarshalByRefObject, IRemoteDataProvider, IProfileDataProvider, IStaticDataProvider, IUserSessionMaintainer, IDisposable
    {
        /// <summary>
        /// Produces one typed web service response. WrapIntoTryCatchBlocks invokes it again on each
        /// retry, so it must be safe to call more than once.
        /// </summary>
        private delegate TResponseWrapper ResponseFactory<TResponseWrapper>() where TResponseWrapper : IResponseWrapper;
        /// <summary>
        /// Sends one request through the given proxy. wrapIntoSessionKeeperRW binds it to wsClient.
        /// </summary>
        private delegate TResult BackupCall<TResult, TClient>(TClient client);
        /// <summary>
        /// Page fetchers for the paging collectors. Each takes the id of the last item already
        /// collected, null for the first page, and returns the next page.
        /// </summary>
        private delegate DatabaseBackupListResult DbBackupsDelegate(long? lastId);
        private delegate FileV2ListResultBase RootFilesDelegate(long? lastFileId);
        private delegate FileListResultBase DirectoryPageDelegate(long? lastFileId);

        /// <summary>
        /// Exception types that count as network failures. They cause retries with address rotation
        /// in WrapIntoTryCatchBlocks and a switch to the disconnected state in forceCheck. Matching
        /// compares exact runtime types, so a subclass of one of these is not treated as
        /// recoverable.
        /// </summary>
        private static readonly List<Type> urlsRecoverableExceptions = new List<Type> {
            typeof(SoapHeaderException),
            typeof(WebException),
            typeof(SocketException) };
        /// <summary>
        /// Static, so all Consumer instances share this pool for connection state events, which are
        /// raised from it rather than on the calling thread.
        /// </summary>
        private static readonly SimpleOneThreadPool connectionChangedThreadPool
            = new SimpleOneThreadPool(typeof(Consumer).Name + "connectionChangedPool");
        
        /// <summary>
        /// Cached URL dictionary for the configured language, filled by GetUrlsByLangInternal. The
        /// constructor reads it to build the CSM client.
        /// </summary>
        private readonly ICachedItem<IURLs> urlsByLangWSCache;
        /// <summary>
        /// The account caches are created by initAccountCaches after each successful logon. They
        /// are null until the first logon and are replaced, not cleared, on every later logon.
        /// </summary>
        private ICachedItem<ICollection<string>> accountGroups;
        private ICachedItem<ICollection<string>> accountSubusers;
        private ICachedItem<IUserProfile> cachedProfile;
        /// <summary>
        /// connectionLock serializes logon, session renewal and password change. cheduledCheckLock
        /// guards the connection flag isScheduledCheckScheduled.
        /// </summary>
        private readonly object connectionLock = new object(), cheduledCheckLock = new object();
        /// <summary>
        /// Held while rotating the service address, so that NextAddress and the URL update on
        /// wsClient happen together when several failing calls arrive at once.
        /// </summary>
        private readonly object addressChangeLock = new object();
        /// <summary>
        /// Ordinary wrapped calls and logons take the read lock, and ChangePassword takes the write
        /// lock so nothing else runs during the change. Recursion is allowed because logOnInternal
        /// and authenticateInSSO call GetRid, which enters the read lock again. ChangePassword also
        /// reaches GetRid while it holds the write lock.
        /// </summary>
        private readonly ReaderWriterLockSlim addressCheckLock;
        private readonly ISSOClient ssoclient = new SSOClient();
        /// <summary>
        /// Credentials for the next automatic logon, built from the latest SSO authentication.
        /// RenewLocalSession, RenewSSOSession and ChangePassword all read it.
        /// </summary>
        private IAutoAuthCredentials nextLoginCredentials;

        private readonly ClientVersion.ProductClientVersion clientVersion;
        /// <summary>
        /// wsClient carries most queries and follows address changes and rotation.
        /// </summary>
        private readonly OnlineBackup.OnlineBackupBean wsClient;
        /// <summary>
        /// wsRWClient performs the logon and gets its URL only in the constructor. Its session
        /// header is copied to wsClient after a logon.
        /// </summary>
        private readonly OnlineBackup.OnlineBackupBean wsRWClient;

        private readonly IServersAddressing serversAddressing;
        /// <summary>
        /// Last known connection state. It is true once a call has reached the service and false
        /// after forceCheck saw a network failure. It starts true and is changed only through
        /// CheckForScheduledLimitCheck.
        /// </summary>
        private bool isScheduledCheckScheduled;
        private readonly ICSMClient csmclient;
        private readonly IIB24Profiles profiles;

        public event EventHandler<EventArgs> SessionForciblyClosed;
        /// <summary>
        /// Reads the delegate field through Interlocked.CompareExchange with null as both values,
        /// which gives a fenced read. It then invokes the local copy, so a handler removed
        /// meanwhile cannot leave a null to call.
        /// </summary>
        private void raiseSessionForciblyClosed() {
            EventHandler<EventArgs> temp = Interlocked.CompareExchange(ref SessionForciblyClosed, null, null);
            if (temp != null)
                temp(this, EventArgs.Empty);
        }

        /// <summary>
        /// Backing store for RemoteConnectionStateChanged. Adding, removing and raising all go
        /// through this wrapper instead of a plain delegate field.
        /// </summary>
        private readonly ThreadSafeEventWrapper<RemoteConnectionStateChangedEventArgs> remoteConnectionStateChanged
            = new ThreadSafeEventWrapper<RemoteConnectionStateChangedEventArgs>();
        public event EventHandler<RemoteConnectionStateChangedEventArgs> RemoteConnectionStateChanged {
            add { remoteConnectionStateChanged.AddHandler(value); }
            remove { remoteConnectionStateChanged.RemoveHandler(value); }
        }

        private void raiseRemoteConnectionStateChanged(RemoteConnectionStateChangedEventArgs args) {
            remoteConnectionStateChanged.Raise(this, args);
        }

        /// <summary>
        /// Builds both proxies and subscribes to address changes. It then fetches the URL
        /// dictionary to create the CSM client, and this order matters: the fetch is a web service
        /// call on wsClient, so wsClient's URL must already be set. A failed fetch does not stop
        /// construction, because GetUrlsByLangInternal falls back to default URLs.
        /// </summary>
        public Consumer(IServersAddressing serversAddressing,
            IIB24Profiles profiles)
        {
            // The first argument is the value passed to BaseCacheItem, 300000 here. The delegate
            // supplies the value whenever the cache asks for it.
            this.urlsByLangWSCache = new BaseCacheItem<IURLs>(300000, new BaseCacheItem<IURLs>.GetItemDelegate(GetUrlsByLangInternal));
            this.clientVersion = new ProductClientVersion(VersionImpersonationSection.GetConfiguration());

            this.wsRWClient = new OnlineBackupBean { Timeout = 200000 };
            this.wsClient = new OnlineBackupBean { Timeout = 200000 };
            this.serversAddressing = serversAddressing;
            // Keeps wsClient on the current service address when the addressing reports a
            // ServiceAddress change. Other address names and wsRWClient are not touched.
            this.serversAddressing.AddressesChanged += (c, e) => { if (e.AddressName == AddressName.ServiceAddress) wsClient.Url = serversAddressing.GetCurrentAddress(AddressName.ServiceAddress); };
            wsRWClient.Url = serversAddressing.GetCurrentAddress(AddressName.ServiceAddress);
            wsClient.Url = serversAddressing.GetCurrentAddress(AddressName.ServiceAddress);
            Logger.WriteText("Consumer initialized on {0}", wsRWClient.Url);
            addressCheckLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            // Starts in the connected state. The first successful call therefore raises no event,
            // and the first network failure raises one carrying false.
            isScheduledCheckScheduled = true;

            // Reading Value here triggers the first URL fetch. Both the CSM and the profile API
            // URLs come from that one result.
            csmclient = new CSMClient(new Uri(this.urlsByLangWSCache.Value.CSMAPI), new Uri(this.urlsByLangWSCache.Value.ProfileAPI));
            ssoclient.SetLanguage(AppConfig.Instance.LanguageCode);
            this.profiles = profiles;

            // The application certificate and its password come from the program's appSettings when set.
            string certificate = System.Configuration.ConfigurationManager.AppSettings["AppCertificate"] ?? "<APP_CERTIFICATE_BASE64>";
            string certificatePassword = System.Configuration.ConfigurationManager.AppSettings["AppCertificatePassword"] ?? "<APP_CERTIFICATE_PASSWORD>";
            // The base64 setting is decoded to bytes and the password is passed as a char array. A
            // setting that is not valid base64 makes Convert throw a FormatException out of the
            // constructor.
            ssoclient.AddRawAppCertificate(Convert.FromBase64String(certificate), certificatePassword.ToCharArray());
        }

        /// <summary>
        /// Lock-protected accessor for the connection flag. CheckForScheduledLimitCheck uses it
        /// while already holding the same lock, which works because Monitor allows re-entry.
        /// </summary>
        private bool IsScheduledCheckScheduled
        {
            get { lock (cheduledCheckLock) return isScheduledCheckScheduled; }
            set { lock (cheduledCheckLock) isScheduledCheckScheduled = value; }
        }

        /// <summary>
        /// Called after each successful logOnInternal. It replaces the caches so values from a
        /// previous session are not reused. AccountDetails gets long.MaxValue as its first
        /// argument, while groups and subusers use the constructor that takes only the delegate.
        /// </summary>
        private void initAccountCaches()
        {
            AccountDetails = new BaseCacheItem<IAccount>(long.MaxValue, new BaseCacheItem<IAccount>.GetItemDelegate(GetAccountDetails));
            accountGroups = new BaseCacheItem<ICollection<string>>(new BaseCacheItem<ICollection<string>>.GetItemDelegate(GetAccountGroups));
            accountSubusers = new BaseCacheItem<ICollection<string>>(new BaseCacheItem<ICollection<string>>.GetItemDelegate(GetAccountSubusers));
        }

        #region " WS Call interface "

        /// <summary>
        /// Turns the error code of any response into an exception and returns only for Success.
        /// Several codes share one exception type: AccountNotActivated, AccountNotFound and the six
        /// login and sid codes all become WebServiceLogOnFailedException, which logOnInternal
        /// catches to re-authenticate. InvalidSession becomes InvalidSessionException, which
        /// WrapIntoSessionKeeper uses to renew the session. Any code not listed becomes a
        /// CriticalException naming the code and its description.
        /// </summary>
        private static void ProcessCommonResponseValues(IResponseWrapper wrapper)
        {
            // The numeric code is cast to ExceptionCode. A value that matches no case, including
            // one outside the enum, reaches the default branch.
            ExceptionCode code = (ExceptionCode)wrapper.ErrorCode;
            switch (code)
            {
                case ExceptionCode.Success:
                    return;
                case ExceptionCode.EJBRuntimeException:
                case ExceptionCode.EJBPersistenceException:
                case ExceptionCode.EJBHibernateException:
                case ExceptionCode.MissingParameter:
                case ExceptionCode.IllegalParameter:
                    throw new EJBException(wrapper);
                case ExceptionCode.FunctionAccessDenied:
                    throw new FunctionAccessDeniedException();
                case ExceptionCode.OperationNotAllowed:
                    throw new OperationNotAllowedException();

                case ExceptionCode.AccountNotActivated:
                case ExceptionCode.AccountNotFound:
                    throw new WebServiceLogOnFailedException(wrapper);
                case ExceptionCode.AccountExpired:
                    throw new AccountExpiredException();
                case ExceptionCode.ClientLangVersionExpired:
                    throw new ClientVersionInvalidException(Language.Resource.EC_ClientVersionNotExists);
                case ExceptionCode.ClientLangVersionNotExists:
                    throw new ClientVersionInvalidException(Language.Resource.EC_ClientLangVersionNotExists);
                case ExceptionCode.ClientVersionNotExists:
                    throw new ClientVersionInvalidException(Language.Resource.EC_ClientVersionNotExists);
                case ExceptionCode.IncorrectLogin:
                case ExceptionCode.IncorrectPassword:
                case ExceptionCode.IncorrectSid:
                case ExceptionCode.LicenceNotAccepted:
                case ExceptionCode.SidAlreadyRegistered:
                case ExceptionCode.SidNumberExceed:
                    throw new WebServiceLogOnFailedException(wrapper);
                case ExceptionCode.UserNotFound:
                case ExceptionCode.FileOrDirectoryAlreadyExists:
                case ExceptionCode.ParentNotFound:
                case ExceptionCode.AccessDenied:
                    throw new WebServiceFileAccessDeniedException();
                case ExceptionCode.FileNotFound:
                    throw new WebServiceFileNotFoundException();
                case ExceptionCode.MissingARSRegulations:
                    throw new Exceptions.MissingArsRegulationsException(wrapper);
                case ExceptionCode.SessionLimitExceeded:
                    throw new Exceptions.SessionLimitExceededException(wrapper);
                case ExceptionCode.InvalidSession:
                    throw new InvalidSessionException(wrapper);
                case ExceptionCode.SendInvitationFailed:
                    throw new SendInvitationFailedException();
                case ExceptionCode.LinkURLsNotFound:
                    throw new LinkURLsNotFoundException();
                case ExceptionCode.DatabaseBackupDetailsNotFound:
                    // The (Exception)null cast selects the constructor overload that takes an
                    // inner exception, here with none.
                    throw new DatabaseBackupInfoNotFoundException((Exception)null);
                case ExceptionCode.DatabaseBackupFileNotFound:
                    throw new DatabaseBackupFileNotFoundException((Exception)null);
                case ExceptionCode.SessionForciblyClosed:
                    throw new Exceptions.SessionForciblyClosedException(wrapper);
                default:
                    throw new CriticalException(string.Format("Unknown error code: {0}, message {1}", code, wrapper.ErrorDescription));
            }
        }

        /// <summary>
        /// Builds the SSO context for the service logon. sid is always this machine's SID, while
        /// the caller's deviceSid goes into udSid.
        /// </summary>
        private static ContextSSO CreateContextSSO(string rid, string tgt, string deviceSid, string systemType, string productIdentifier)
        {
            Logger.WriteText("RemoteConsumer CreateContextSSO: {0}, {1}", WindowsPrincipalHelper.MachineSid, deviceSid);

            return new ContextSSO() {
                rid = rid,
                tgt = tgt,
                sid = WindowsPrincipalHelper.MachineSid,
                udSid = deviceSid,
                pro = productIdentifier,
                sys = systemType
            };
        }

        /// <summary>
        /// Authenticates against SSO with a fresh rid and only returns the session parameters.
        /// Unlike authenticateInSSO, it changes none of this object's state.
        /// </summary>
        public ISSOSessionParameters LogOnToSSO(IPlainAuthCredentials plainCredentials)
        {
            IAuthResult result = ssoclient.AuthenticateEx(GetRid(), plainCredentials.Login, plainCredentials.Password);

            return result.SessionParameters;
        }

        public IAutoAuthCredentials NextLoginCredentials
        {
            get { return this.nextLoginCredentials; }
        }

        /// <summary>
        /// Runs one web service call with up to three attempts. Each attempt holds the read lock
        /// and marks the connection as up once any response arrives, even one carrying an error
        /// code. ProcessCommonResponseValues then throws for that code. Exceptions whose exact type
        /// is not in urlsRecoverableExceptions, including those from ProcessCommonResponseValues,
        /// are rethrown at once.
        /// </summary>
        private ResponseWrapper WrapIntoTryCatchBlocks<ResponseWrapper>(ResponseFactory<ResponseWrapper> wsCall) where ResponseWrapper : IResponseWrapper
        {
            int attemptsCount = 3;
            ResponseWrapper responseWrapper = default(ResponseWrapper);
            // Address in use when the call started. It tells whether another thread already
            // rotated the address after a failure.
            string oldAddress = serversAddressing.GetCurrentAddress(AddressName.ServiceAddress);

            while (true)
                try
                {
                    addressCheckLock.EnterReadLock();
                    responseWrapper = wsCall();

                    // Runs before the error code check, because reaching the service at all counts
                    // as connected.
                    CheckForScheduledLimitCheck(true);

                    ProcessCommonResponseValues((IResponseWrapper)responseWrapper);
                    return responseWrapper;
                }
                catch (Exception ex)
                {
                    // Decremented before the checks. The first network failure leaves 2, the
                    // second 1 (each then retried), and the third reaches 0 and rethrows, so the
                    // call runs at most three times.
                    attemptsCount--;

                    // A TLS authentication failure wrapped in a WebException is not retried. It
                    // becomes a CriticalException with the certificate error text.
                    if (ex is WebException && ex.InnerException != null && ex.InnerException is System.Security.Authentication.AuthenticationException)
                        throw new CriticalException(Language.Resource.EC_CertificateError, ex);

                    if (!urlsRecoverableExceptions.Contains(ex.GetType()) || attemptsCount == 0)
                        throw;

                    // Rotates only if the address is still the one this call failed on. If another
                    // thread already moved it, the retry uses the new address instead of skipping
                    // past it.
                    if (serversAddressing.GetCurrentAddress(AddressName.ServiceAddress) == oldAddress)
                    {
                        ChangeAddress();
                        oldAddress = serversAddressing.GetCurrentAddress(AddressName.ServiceAddress);
                    }

                    Logger.WriteText("{0} occured, waiting {1} seconds before next attempt({2})", ex.GetBaseException().Message, 2, attemptsCount);
                    // The two-second wait runs inside the catch block, before finally releases the
                    // read lock, so a thread waiting for the write lock waits through it.
                    Thread.Sleep(2000);
                }
                finally
                {
                    // try, catch and finally run once per loop pass, so each EnterReadLock in an
                    // attempt is paired with exactly one exit.
                    this.addressCheckLock.ExitReadLock();
                }
        }

        /// <summary>
        /// Adds session recovery on top of WrapIntoTryCatchBlocks. An InvalidSessionException
        /// renews the local session through a full logon and repeats the call recursively. There is
        /// no counter, so each further InvalidSessionException repeats the cycle. Other exceptions
        /// go through forceCheck, which replaces network failures with ConnectionLostException, and
        /// the rest are rethrown unchanged.
        /// </summary>
        private ResponseWrapper WrapIntoSessionKeeper<ResponseWrapper>(ResponseFactory<ResponseWrapper> wsCall) where ResponseWrapper : IResponseWrapper
        {
            try { return WrapIntoTryCatchBlocks(wsCall); }
            catch (InvalidSessionException)
            {
                RenewLocalSession();
                return WrapIntoSessionKeeper(wsCall);
            }
            catch (Exception ex)
            {
                forceCheck(ex);
                throw;
            }
        }

        /// <summary>
        /// SSO-side counterpart used by the CSM calls: a SessionExpiredException renews the SSO
        /// session and retries. attempts starts at 1, so the call runs at most twice. After the
        /// second expiry attempts is -1, the loop ends, and an InvalidOperationException is thrown
        /// instead of the expiry. Other exceptions pass through untouched.
        /// </summary>
        private TResponse WrapIntoSessionKeeper<TResponse>(System.Func<TResponse> wsCall) {
            Dalnerix.SSO.Client.Exceptions.SessionExpiredException exception = null;
            int attempts = 1;
            while (attempts >= 0)
                try {
                    return wsCall();
                }
                catch (Dalnerix.SSO.Client.Exceptions.SessionExpiredException e) {
                    exception = e;
                    Logger.WriteException(exception);
                    // RenewSSOSession logs and swallows its own failures, so the retry runs even
                    // when renewal did not succeed.
                    RenewSSOSession();
                    attempts--;
                }
            throw new InvalidOperationException("Repeat counter did not work.");
        }

        /// <summary>
        /// Adapts a void action to the Func overload. The 0 it returns is discarded.
        /// </summary>
        private void runInSSOSession(Action action) {
            WrapIntoSessionKeeper(new Func<int>(() => {
                action();
                return 0;
            }));
        }

        /// <summary>
        /// Binds a request to wsClient and runs it through the session and retry wrappers. The
        /// lambda passes wsClient again on every attempt, so the retry uses any URL set by address
        /// rotation.
        /// </summary>
        private TResponse wrapIntoSessionKeeperRW<TResponse>(BackupCall<TResponse, OnlineBackupBean> request) where TResponse : IResponseWrapper {
            return WrapIntoSessionKeeper(new ResponseFactory<TResponse>(() => request(wsClient)));
        }

        /// <summary>
        /// Records the connection state and queues a RemoteConnectionStateChanged event only when
        /// the state actually changes. Repeated successes or repeated failures raise nothing. The
        /// comparison and the update happen under one lock, so two threads cannot both report the
        /// same transition.
        /// </summary>
        private void CheckForScheduledLimitCheck(bool connected)
        {
            lock (cheduledCheckLock)
            {
                if (connected == IsScheduledCheckScheduled)
                    return;
                IsScheduledCheckScheduled = connected;
                ((SimpleThreadPool)connectionChangedThreadPool).QueueWorkItem(new SimpleThreadPool.Action(
                    () => raiseRemoteConnectionStateChanged(new RemoteConnectionStateChangedEventArgs(connected))));
            }
        }

        /// <summary>
        /// Compares the exception's exact type with the recoverable network types. On a match it
        /// logs only if the state was still connected, so a run of failures is logged once. It then
        /// switches to disconnected and throws ConnectionLostException wrapping the original. With
        /// no match it returns, and the caller rethrows the original exception.
        /// </summary>
        private void forceCheck(Exception ex)
        {
            foreach (Type type in urlsRecoverableExceptions)
            {
                if (ex.GetType() != type)
                    continue;
                if (IsScheduledCheckScheduled)
                    Logger.WriteException(ex);
                CheckForScheduledLimitCheck(false);
                throw new ConnectionLostException(ex);
            }
        }

        #endregion " WS Call interface "

        #region " Session "

        /// <summary>
        /// Fetches a fresh request id from the service. authenticateInSSO asks for a new one before
        /// each SSO request.
        /// </summary>
        public string GetRid() {
            return wrapIntoSessionKeeperRW(client => (RidResult)client.GetRid(new IBardCore.OnlineBackup.GetRid())).GetRid();
        }

        /// <summary>
        /// Authenticates with SSO and refreshes SSOSession, CSMSession and nextLoginCredentials.
        /// Plain credentials use login and password. Automatic credentials use the stored Alt and
        /// fall back once to OldAlt. Any other credentials type throws InvalidOperationException.
        /// </summary>
        private void authenticateInSSO(IAuthCredentials credentials)
        {
            string rid;
            if (credentials is IPlainAuthCredentials)
            {
                IPlainAuthCredentials plainCredentials = (IPlainAuthCredentials)credentials;
                rid = GetRid();
                IAuthResult authResult = ssoclient.AuthenticateEx(rid, credentials.Login, plainCredentials.Password);
                // nextLoginCredentials keeps the returned autologon token, and its Alt is saved
                // through profiles.SaveAlt under the user hash. A later RenewSSOSession therefore
                // takes the automatic branch and does not need the password.
                nextLoginCredentials = new AutoAuthCredentials(credentials.Login, credentials.Sid, authResult.SessionParameters.UserHash, authResult.AutologonToken, null);
                SSOSession = authResult.SessionParameters;
                profiles.SaveAlt(credentials.Login, SSOSession.UserHash, nextLoginCredentials.Alt, null);
                attachCSMSession(authResult);
                return;
            }
            if (credentials is IAutoAuthCredentials)
            {
                IAutoAuthCredentials autoCredentials = (IAutoAuthCredentials)credentials;
                string token, usedAlt;
                try
                {
                    rid = GetRid();
                    // Exchanges the current Alt for a new token and saves it right away, together
                    // with the Alt it replaced.
                    string newToken = ssoclient.PreAuthenticateFromTokenEx(rid, credentials.Login, autoCredentials.Alt);
                    profiles.SaveAlt(credentials.Login, autoCredentials.SSOUserHash, newToken, autoCredentials.Alt);
                    token = newToken;
                    usedAlt = autoCredentials.Alt;
                }
                catch (Dalnerix.SSO.Client.Exceptions.SSO.UnauthorizedOperationException)
                {
                    // An Alt of length 0 or 1 is not retried with OldAlt, and the unauthorized
                    // error propagates.
                    if (autoCredentials.Alt.Length <= 1)
                        throw;
                    rid = GetRid();
                    string newToken = ssoclient.PreAuthenticateFromTokenEx(rid, credentials.Login, autoCredentials.OldAlt);
                    profiles.SaveAlt(credentials.Login, autoCredentials.SSOUserHash, newToken, autoCredentials.OldAlt);
                    token = newToken;
                    usedAlt = autoCredentials.OldAlt;
                }
                // A new rid is requested again for the final token authentication, so an automatic
                // logon asks the service for two or three rids.
                rid = GetRid();
                IAuthResult authResult = ssoclient.AuthenticateFromTokenEx(rid, usedAlt, token);
                SSOSession = authResult.SessionParameters;
                // After success the token is saved with no previous Alt. nextLoginCredentials
                // keeps the SSO user hash from the incoming credentials.
                profiles.SaveAlt(credentials.Login, SSOSession.UserHash, token, null);
                nextLoginCredentials = new AutoAuthCredentials(credentials.Login, credentials.Sid, autoCredentials.SSOUserHash, token, null);
                attachCSMSession(authResult);
                return;
            }
            throw new InvalidOperationException("Unsupported credentials type.");
        }

        /// <summary>
        /// Gets a rid from the CSM service and attaches it to the new SSO session. The avatar and
        /// profile operations that read CSMSession.Rid depend on this.
        /// </summary>
        private void attachCSMSession(IAuthResult authResult)
        {
            string csmRid = csmclient.GetRid();
            CSMSession = ssoclient.AttachRidToSession(authResult.SessionParameters, csmRid);
        }

        /// <summary>
        /// Logs on to the web service on wsRWClient using the SSO ticket. forceLogin picks
        /// ForceLoginSSO, used by LogOn, over LoginSSO, used by RenewLocalSession. The version goes
        /// out as four parts, and the response error code is checked before returning.
        /// </summary>
        private LoginResultWrapper logOnToService(string rid, string tgt, string deviceSid, bool forceLogin, string sidToLogout)
        {
            ContextSSO context = CreateContextSSO(rid, tgt, deviceSid, clientVersion.OperatingSystemString, clientVersion.ProductCodeString);
            SsoLoginHolder request = new SsoLoginHolder(context, clientVersion.VersionNumber.ToString(4), AppConfig.Instance.LanguageCode, sidToLogout);
            LoginResultWrapper loginResult;
            if (forceLogin)
                loginResult = (LoginResultWrapper)wsRWClient.ForceLoginSSO((IBardCore.OnlineBackup.ForceLoginSSO)request);
            else
                loginResult = (LoginResultWrapper)wsRWClient.LoginSSO((IBardCore.OnlineBackup.LoginSSO)request);
            ProcessCommonResponseValues(loginResult);
            return loginResult;
        }

        /// <summary>
        /// Full logon under the read lock. SSO is authenticated only when no SSO session exists
        /// yet. If the service then rejects the logon, SSO is authenticated again and the service
        /// logon is repeated once; a second rejection propagates. On success the account caches are
        /// rebuilt, the state is marked connected, wsClient gets the session header, and the
        /// address lists in the result are configured.
        /// </summary>
        private LogOnReturnInformation logOnInternal(IAuthCredentials credentials, bool forceLogin, string sidToLogout)
        {
            LoginResultWrapper loginResult;
            try
            {
                addressCheckLock.EnterReadLock();
                if (SSOSession == null)
                    authenticateInSSO(credentials);
                try
                {
                    loginResult = logOnToService(SSOSession.Rid, SSOSession.Tgt, credentials.Sid, forceLogin, sidToLogout);
                }
                catch (WebServiceLogOnFailedException)
                {
                    // The retry always re-authenticates in SSO, even if the SSO session was
                    // created just above.
                    authenticateInSSO(credentials);
                    loginResult = logOnToService(SSOSession.Rid, SSOSession.Tgt, credentials.Sid, forceLogin, sidToLogout);
                }
                initAccountCaches();
                CheckForScheduledLimitCheck(true);
                // Copies the header only when the logon produced session text, so wsClient
                // otherwise keeps the header it had.
                if (wsRWClient.session.Text != null)
                    wsClient.session = wsRWClient.session;

                // Each address list is applied only when the result carries it. A null list leaves
                // the current addresses for that name unchanged.
                if (loginResult.GetChildNames() != null)
                    serversAddressing.ConfigureAddresses(AddressName.ChangesServiceAddress, RSWSServersAddressing.NormalizeAddresses(AddressName.ChangesServiceAddress, loginResult.GetChildNames()));
                if (loginResult.GetAliases() != null)
                    serversAddressing.ConfigureAddresses(AddressName.ServiceAddress, RSWSServersAddressing.NormalizeAddresses(AddressName.ServiceAddress, loginResult.GetAliases()));
                if (loginResult.GetTags() != null)
                    serversAddressing.ConfigureAddresses(AddressName.RSyncAddress, RSWSServersAddressing.NormalizeAddresses(AddressName.RSyncAddress, loginResult.GetTags()));
                if (loginResult.GetPathSegments() != null)
                    serversAddressing.ConfigureAddresses(AddressName.NotificationAddress, RSWSServersAddressing.NormalizeAddresses(AddressName.NotificationAddress, loginResult.GetPathSegments()));

                LogOnReturnInformation info = default(LogOnReturnInformation);
                info.SessionId = ArrayHelpers.FirstOrDefaultElement(wsRWClient.session.Text);
                HashToTextConverter converter = new MD5HashToTextConverter();
                // The profile hash is the MD5 text of the name and the size concatenated. For
                // example, name "u1" with size 100 hashes the string "u1100".
                info.ProfileHash = converter.ComputeMessageHash(loginResult.GetName() + loginResult.GetSizeInBytes().ToString());
                info.UserHash = loginResult.GetName();
                info.UserEmail = loginResult.GetExtension();
                info.SystemLogin = loginResult.GetParentPath();
                info.SSOUserHash = SSOSession.UserHash;
                info.VersioningAvailable = loginResult.IsReadOnly();
                info.DatabaseBackupAvailable = loginResult.IsHidden();
                info.CompressionAvaliable = loginResult.IsFolder();
                info.IsAdmin = loginResult.CanRead();
                info.IsCorporate = loginResult.CanWrite();
                info.IsPartner = loginResult.IsPartner();
                info.WSAddresses = loginResult.GetAliases();
                info.RSyncAddresses = loginResult.GetTags();
                info.homeDirPath = loginResult.GetRemotePath();
                info.EncryptionAvailable = loginResult.IsShared();
                info.TwowaySyncAvailable = loginResult.IsSynchronized();
                info.BackupAvailable = loginResult.IsLocked();
                info.NetworkLocationAvailable = loginResult.IsOnline();
                info.APIAvailable = loginResult.IsApiEnabled();
                info.MaxFilesize = loginResult.GetRevision();
                info.MaxScheduleAmount = loginResult.GetPriority();
                info.VersionLimit = loginResult.GetFlags();
                return info;
            }
            catch (Exception ex)
            {
                // Network failures become ConnectionLostException and mark the connection lost.
                // Other errors propagate as thrown.
                forceCheck(ex);
                throw;
            }
            finally
            {
                addressCheckLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Public logon. It is serialized by connectionLock, always forces the logon, and passes
        /// sidToLogout through to the service.
        /// </summary>
        public LogOnReturnInformation LogOn(IAuthCredentials credentials, string sidToLogout)
        {
            lock (connectionLock)
            {
                return logOnInternal(credentials, true, sidToLogout);
            }
        }

        /// <summary>
        /// Sends LogOut only when wsClient holds a non-empty first session id. The asynchronous
        /// call is not awaited, and its outcome is not observed here.
        /// </summary>
        public void Logout()
        {
            if (wsClient.session != null && wsClient.session.Text != null && ArrayHelpers.HasElements(wsClient.session.Text) && !string.IsNullOrEmpty(wsClient.session.Text.First()))
            {
                IBardCore.OnlineBackup.LogOut request = new IBardCore.OnlineBackup.LogOut();
                wsClient.LogOutAsync(request);
            }
        }

        /// <summary>
        /// Pings through wsClient directly, outside the retry and session wrappers. Any failure
        /// just returns false and neither changes the connection state nor rotates the address.
        /// </summary>
        public bool IsAlive()
        {
            try
            {
                wsClient.Ping(new IBardCore.OnlineBackup.Ping());
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Changes the password while holding connectionLock and the write lock, so no wrapped call
        /// or logon runs in between. The old password is first checked locally against the stored
        /// login and Alt, and a mismatch throws the localized message before any request is sent.
        /// After the service accepts the change, SSO is re-authenticated with the new password,
        /// which replaces nextLoginCredentials and the saved token.
        /// </summary>
        public void ChangePassword(string oldPassword, string newPassword)
        {
            lock (connectionLock)
            {
            try
            {
                try
                {
                    addressCheckLock.EnterWriteLock();
                    // Needs nextLoginCredentials, which exists only after a logon.
                    if (!ssoclient.AuthenticateLocally(nextLoginCredentials.Login, oldPassword.ToCharArray(), nextLoginCredentials.Alt))
                        throw new Exception(Language.Resource.PSF_CurrentPasswordIncorrect);

                    ChangePasswordBuilder request = new ChangePasswordBuilder(newPassword, newPassword);
                    // Sent directly on wsClient, outside the retry wrappers, so this request is
                    // tried only once.
                    PasswordChangeResult result = (PasswordChangeResult)wsClient.ChangePassword((IBardCore.OnlineBackup.ChangePassword)request);
                    CheckForScheduledLimitCheck(true);
                    ProcessCommonResponseValues(result);

                    // connectionLock is already held by this thread, and Monitor re-entry lets
                    // this nested lock succeed at once.
                    lock (connectionLock)
                    {
                        // authenticateInSSO calls GetRid, which enters the read lock. The
                        // recursive lock policy allows that while this thread holds the write
                        // lock.
                        authenticateInSSO(new PlainAuthCredentials(nextLoginCredentials.Login, nextLoginCredentials.Sid, newPassword.ToCharArray()));
                    }
                }
                catch (Exception ex)
                {
                    // Runs before the outer finally, so the connection state is updated while the
                    // write lock is still held.
                    forceCheck(ex);
                    throw;
                }
            }
            finally
            {
                addressCheckLock.ExitWriteLock();
            }
            }
        }

        /// <summary>
        /// Advances the service address and applies it to wsClient. addressChangeLock keeps
        /// NextAddress and the URL update together when several threads fail at once.
        /// </summary>
        public void ChangeAddress()
        {
            lock (addressChangeLock)
            {
                wsClient.Url = serversAddressing.NextAddress(AddressName.ServiceAddress);
                Logger.WriteText(string.Format("Service address changed to {0}", wsClient.Url));
            }
        }

        /// <summary>
        /// First element of wsClient's session header. It throws if there is no header or the
        /// header is empty.
        /// </summary>
        public string LocalSessionId
        {
            get { return wsClient.session.Text[0]; }
        }

        /// <summary>
        /// Logs on again, without forcing, using the stored automatic credentials, and returns the
        /// new session id from wsRWClient. A forcibly closed session raises SessionForciblyClosed
        /// before rethrowing. That catch comes first, so such an exception never goes through
        /// forceCheck.
        /// </summary>
        public string RenewLocalSession()
        {
            try
            {
                lock (connectionLock)
                {
                    logOnInternal(nextLoginCredentials, false, null);
                }
                // wsRWClient holds the header set by the logon just made.
                return wsRWClient.session.Text[0];
            }
            catch (Exceptions.SessionForciblyClosedException)
            {
                raiseSessionForciblyClosed();
                throw;
            }
            catch (Exception ex)
            {
                forceCheck(ex);
                throw;
            }
        }

        /// <summary>
        /// Parameters of the current SSO session. It stays null until the first authentication, and
        /// that null is what makes logOnInternal authenticate in SSO.
        /// </summary>
        public ISSOSessionParameters SSOSession { get; private set; }

        /// <summary>
        /// SSO session with the CSM rid attached, used by the avatar writes and by GetUserProfile.
        /// </summary>
        public ISSOSessionParameters CSMSession { get; private set; }

        /// <summary>
        /// Re-authenticates in SSO with nextLoginCredentials. Every failure is logged and
        /// swallowed, so callers cannot tell whether the renewal succeeded.
        /// </summary>
        public void RenewSSOSession()
        {
            try
            {
                lock (connectionLock)
                {
                    authenticateInSSO(nextLoginCredentials);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        #endregion " Session "

        #region " IProfileDataProvider implementation "

        /// <summary>
        /// Asks for the newest language version for the configured language code.
        /// </summary>
        public string GetNewestLangVersion() {
            return wrapIntoSessionKeeperRW(client => (LangVersionResult)client.GetNewestLangVersion(
                (IBardCore.OnlineBackup.GetNewestLangVersion)new NewestLangVersionRequest(AppConfig.Instance.LanguageCode))).GetLangVersion();
        }

        public ICollection<IUser> FindUsers(string login, string name, string surname, string city) {
            return wrapIntoSessionKeeperRW(client => (FoundUsersResult)client.FindUsers(
                (IBardCore.OnlineBackup.FindUsers)new FindUsersRequest(login, name, surname, city))).Users;
        }

        /// <summary>
        /// Account details cache set by initAccountCaches. It is null before the first logon.
        /// </summary>
        public ICachedItem<IAccount> AccountDetails { get; private set; }

        public void RefreshAccountSubusers() {
            accountSubusers.ClearCache();
        }

        public void RefreshUserProfile() {
            cachedProfile.ClearCache();
        }

        /// <summary>
        /// Fetch used by urlsByLangWSCache. Every exception, including connection loss, is logged
        /// and replaced by URLsWrapper.Default, so this method returns defaults instead of
        /// throwing.
        /// </summary>
        public IURLs GetUrlsByLangInternal() {
            try {
                return wrapIntoSessionKeeperRW(client => (GetURLsByLangResponseWrapper)client.GetUrlsDictByLang(
                    (IBardCore.OnlineBackup.GetUrlsDictByLang)new GetURLsByLangWrapper(AppConfig.Instance.LanguageCode, clientVersion.ProductCodeString))).GetUrls();
            }
            catch (Exception ex) {
                Logger.WriteException(ex);
                return URLsWrapper.Default;
            }
        }

        /// <summary>
        /// Returns the URL dictionary held by urlsByLangWSCache, which GetUrlsByLangInternal
        /// supplies.
        /// </summary>
        public IURLs GetUrlsByLang() {
            return urlsByLangWSCache.Value;
        }

        public IAccount GetAccountDetails() {
            return wrapIntoSessionKeeperRW(client => (AccountDetailsResult)client.GetAccountDetails(
                (IBardCore.OnlineBackup.GetAccountDetails)new AccountDetailsRequest())).Account();
        }

        public ICollection<string> GetAccountGroups() {
            AccountGroupsResult result = wrapIntoSessionKeeperRW(client => (AccountGroupsResult)client.GetAccountGroups(
                new IBardCore.OnlineBackup.GetAccountGroups()));
            return result.GetGroups();
        }

        public void RefreshAccountGroups() {
            accountGroups.ClearCache();
        }

        public ICollection<string> GetAccountSubusers() {
            AccountSubusersResult result = wrapIntoSessionKeeperRW(client => (AccountSubusersResult)client.GetAccountSubusers(
                new IBardCore.OnlineBackup.GetAccountSubusers()));
            return result.GetSubusers();
        }

        public IWSClientCredentials GetUserCredentials() {
            return wrapIntoSessionKeeperRW(client => (UserCredentialsResult)client.GetUserCredentials(
                (IBardCore.OnlineBackup.GetUserCredentials)new UserCredentialsHolder())).GetCredentials();
        }

        public IRemoteUserSettings GetRemoteUserSettings() {
            UserSettingsResult result = wrapIntoSessionKeeperRW(client => {
                IBardCore.OnlineBackup.GetUserSettingsResponse response = client.GetUserSettings(new IBardCore.OnlineBackup.GetUserSettings());
                return (UserSettingsResult)response;
            });
            return result.GetRemoteSettings();
        }

        /// <summary>
        /// A missing link tag is sent as null, and a present one as its integer enum value.
        /// </summary>
        public string GetAutoLoginHash(UserProfileLinkTag? linkTag, string parameters) {
            return wrapIntoSessionKeeperRW(client => {
                int? tag = linkTag.HasValue ? (int?)(int)linkTag.Value : null;
                WebLoginHashRequest request = new WebLoginHashRequest(tag, parameters);
                return (WebLoginHashResult)client.GetWebLoginHash((IBardCore.OnlineBackup.GetWebLoginHash)request);
            }).GetHash();
        }

        public IUserMessage GetNextUserMessage() {
            MessageResponseResult result = wrapIntoSessionKeeperRW(client => {
                UserMessageRequest request = new UserMessageRequest(AppConfig.Instance.LanguageCode);
                return (MessageResponseResult)client.GetUserMessage((IBardCore.OnlineBackup.GetUserMessage)request);
            });
            return result.GetMessageInfo();
        }

        public string CheckRegulations() {
            return wrapIntoSessionKeeperRW(client => (RegulationsResult)client.CheckRegulations(
                new IBardCore.OnlineBackup.CheckRegulations())).GetRegulationsText();
        }

        /// <summary>
        /// CSM calls go through the SSO session keeper, so an expired SSO session is renewed and
        /// the call repeated once. SSOSession is read inside the lambda, so the retry uses the
        /// renewed session.
        /// </summary>
        public JalraNia.RemoteCommunication.CSM.IAvatar GetUserAvatar(int avatarSize) {
            return WrapIntoSessionKeeper(new Func<Avatar>(() => {
                Dalnerix.SSO.Client.Communication.Responses.CSM.IAvatar avatar = csmclient.GetAvatar(SSOSession, avatarSize);
                return new Avatar(avatar.Data, avatar.LastModified);
            }));
        }

        public JalraNia.RemoteCommunication.CSM.IAvatar GetUserAvatar(int avatarSize, DateTime lastModified) {
            return WrapIntoSessionKeeper(new Func<Avatar>(() => {
                Dalnerix.SSO.Client.Communication.Responses.CSM.IAvatar avatar = csmclient.GetAvatar(SSOSession, avatarSize, lastModified);
                return new Avatar(avatar.Data, avatar.LastModified);
            }));
        }

        /// <summary>
        /// Looks up an avatar by SSO user hash. It does not pass SSOSession but still goes through
        /// the same expiry retry.
        /// </summary>
        public JalraNia.RemoteCommunication.CSM.IAvatar GetAvatar(string ssoUserHash, int avatarSize) {
            return WrapIntoSessionKeeper(new Func<Avatar>(() => {
                Dalnerix.SSO.Client.Communication.Responses.CSM.IAvatar avatar = csmclient.GetAvatar(ssoUserHash, avatarSize);
                return new Avatar(avatar.Data, avatar.LastModified);
            }));
        }

        public JalraNia.RemoteCommunication.CSM.IAvatar GetAvatar(string ssoUserHash, int avatarSize, DateTime lastModified) {
            return WrapIntoSessionKeeper(new Func<Avatar>(() => {
                Dalnerix.SSO.Client.Communication.Responses.CSM.IAvatar avatar = csmclient.GetAvatar(ssoUserHash, avatarSize, lastModified);
                return new Avatar(avatar.Data, avatar.LastModified);
            }));
        }

        /// <summary>
        /// Writes need both SSOSession and the CSM rid attached during authentication.
        /// </summary>
        public void SetUserAvatar(byte[] avatar) {
            runInSSOSession(() => csmclient.SetAvatar(SSOSession, CSMSession.Rid, avatar));
        }

        public void DeleteUserAvatar() {
            runInSSOSession(() => csmclient.DeleteAvatar(SSOSession, CSMSession.Rid));
        }

        public ICSMProfile GetUserProfile() {
            return WrapIntoSessionKeeper(new Func<CSMProfile>(() => {
                Dalnerix.SSO.Client.Communication.Responses.CSM.IProfile profile = csmclient.GetProfile(SSOSession, CSMSession.Rid);
                return new CSMProfile(profile);
            }));
        }

        #endregion " IProfileDataProvider implementation "

        #region " IRemoteDataProvider implementation "

        /// <summary>
        /// Disposes both web service proxies. The SSO and CSM clients are not disposed here.
        /// </summary>
        public void Dispose()
        {
            wsClient.Dispose();
            wsRWClient.Dispose();
        }

        public DateTime GetDirectoryLastChildRemovalDate(long dirId) {
            return wrapIntoSessionKeeperRW(client => (DirLastChildRemovalDate)client.GetDirLastChildRemovalDate(
                (IBardCore.OnlineBackup.GetDirLastChildRemovalDate)new DirRemovalDateHolder(dirId))).GetDate();
        }

        public IRemoteFileData GetFile(long fileId) {
            return wrapIntoSessionKeeperRW(client => (FileResult)client.GetFile(
                (IBardCore.OnlineBackup.GetFile)new FileRequestHolder(fileId))).GetFile();
        }

        public IRemoteDatabaseFileData GetDatabaseBackupFile(long fileId) {
            return wrapIntoSessionKeeperRW(client => (DatabaseBackupFileResult)client.GetDatabaseBackupFile(
                (IBardCore.OnlineBackup.GetDatabaseBackupFile)new GetDatabaseBackupFileByIdWrapper(fileId))).GetDatabaseFile();
        }

        public IRemoteDatabaseBackupDetails GetDatabaseBackupDetails(long backupId) {
            return wrapIntoSessionKeeperRW(client => (DatabaseBackupDetailsResult2)client.GetDatabaseBackupDetailsByID(
                (IBardCore.OnlineBackup.GetDatabaseBackupDetailsByID)new GetDatabaseBackupDetailsByIDWrapper(backupId))).ToWrapper();
        }

        public IRemoteDatabaseBackupDetails GetDatabaseBackupDetails(string servName, string dbName) {
            return wrapIntoSessionKeeperRW(client => (DatabaseBackupDetailsResult)client.GetDatabaseBackupDetailsByNames(
                (IBardCore.OnlineBackup.GetDatabaseBackupDetailsByNames)new GetDatabaseBackupDetailsByNamesWrapper(servName, dbName))).ToDetails();
        }

        /// <summary>
        /// Builds the request by hand and pairs the response's error with the response in a
        /// ValueHolder, so the wrappers can check it. Returns null when detSpecified is false in
        /// the response.
        /// </summary>
        public long? GetDatabaseBackupId(string servName, string dbName) {
            ValueHolder<IBardCore.OnlineBackup.GetDatabaseBackupIdByNamesResponse> result = wrapIntoSessionKeeperRW(client => {
                IBardCore.OnlineBackup.GetDatabaseBackupIdByNames request = new IBardCore.OnlineBackup.GetDatabaseBackupIdByNames();
                request.dbName = dbName;
                request.servName = servName;
                IBardCore.OnlineBackup.GetDatabaseBackupIdByNamesResponse response = client.GetDatabaseBackupIdByNames(request);
                return new ValueHolder<IBardCore.OnlineBackup.GetDatabaseBackupIdByNamesResponse>(response.Error, response);
            });
            if (!result.GetStoredValue().detSpecified)
                return null;
            return result.GetStoredValue().BackupId;
        }

        /// <summary>
        /// throwExceptionOnNotExisting is sent to the service and also decides locally whether a
        /// missing child becomes WebServiceFileNotFoundException or null.
        /// </summary>
        public IRemoteFileData GetChild(long parentId, string childName, bool throwExceptionOnNotExisting) {
            ChildFileResult result = wrapIntoSessionKeeperRW(client => {
                ChildRequestBuilder request = new ChildRequestBuilder(parentId, childName, throwExceptionOnNotExisting);
                IBardCore.OnlineBackup.GetChildResponse response = client.GetChild((IBardCore.OnlineBackup.GetChild)request);
                return (ChildFileResult)response;
            });
            if (result.GetFile() == null) {
                if (throwExceptionOnNotExisting)
                    throw new WebServiceFileNotFoundException();
                return null;
            }
            return result.GetFile();
        }

        /// <summary>
        /// Unlike GetChild, a missing root always throws WebServiceFileNotFoundException.
        /// </summary>
        public IRemoteFileData GetRootSharedByUser(string userName, string rootName) {
            SharedRootsSyncResult result = wrapIntoSessionKeeperRW(client => (SharedRootsSyncResult)client.GetRootSharedByUserByFileName(
                (IBardCore.OnlineBackup.GetRootSharedByUserByFileName)new RootSharedByUserQuery(rootName, userName)));
            if (result.GetFile() == null)
                throw new WebServiceFileNotFoundException();
            return result.GetFile();
        }

        public IRemoteFileData GetRootDirectory() {
            return wrapIntoSessionKeeperRW(client => {
                RootDirRequestBuilder request = new RootDirRequestBuilder();
                return (RootDirWrapper)client.GetRootDir((IBardCore.OnlineBackup.GetRootDir)request);
            }).GetFile();
        }

        /// <summary>
        /// Collects every page of the directory's children, as done in collectDirectoryData.
        /// </summary>
        public DirectoryData GetDirectoryChildren(long dirId) {
            return collectDirectoryData(lastFileId => wrapIntoSessionKeeperRW(client => (DirChildrenResult)client.GetDirChildren(
                (IBardCore.OnlineBackup.GetDirChildren)new DirChildrenRequest(dirId, lastFileId))));
        }

        public ICollection<IRemoteDBBackupDetail> GetAllDBBackupDetails() {
            List<DBBackupDescriptor> descriptors = collectDatabaseBackups(lastId => wrapIntoSessionKeeperRW(client => (DatabaseBackupListResult)client.GetDatabaseBackupDetailsList(
                (IBardCore.OnlineBackup.GetDatabaseBackupDetailsList)new DatabaseBackupDetailsRequest(lastId))));
            return DBBackupDetail.WrapDescriptors(descriptors);
        }

        /// <summary>
        /// Single-page variant. The caller passes the last id it already has and checks LastPart to
        /// decide whether to ask again.
        /// </summary>
        public PartialDirectoryData GetDirectoryChildren(long dirId, long? lastFileId) {
            DirChildrenResult result = wrapIntoSessionKeeperRW(client => (DirChildrenResult)client.GetDirChildren(
                (IBardCore.OnlineBackup.GetDirChildren)new DirChildrenRequest(dirId, lastFileId)));
            PartialDirectoryData data = new PartialDirectoryData();
            ((DirectoryData)data).DirectorySynchronized = result.IsSyncDir();
            data.LastPart = result.IsLastPart();
            ((DirectoryData)data).Files = new List<IRemoteFileData>();
            foreach (IRemoteFileData file in result.Files())
                ((DirectoryData)data).Files.Add(file);
            return data;
        }

        public DirectoryData GetRecentlyModifiedDirectoryChildren(long dirId, DateTime modificationDate) {
            return collectDirectoryData(lastFileId => wrapIntoSessionKeeperRW(client => (RecentlyModifiedResult)client.GetRecentlyModifiedDirChildren(
                (IBardCore.OnlineBackup.GetRecentlyModifiedDirChildren)new RecentlyModifiedChildrenRequest(dirId, modificationDate, lastFileId))));
        }

        /// <summary>
        /// Pages through child ids, sending the last id collected so far to ask for the next page.
        /// For example, after a page with 5, 8 and 9, the next request skips to 9. Paging stops
        /// when the service marks a page as last, and an empty first page leaves the skip value
        /// null.
        /// </summary>
        public ICollection<long> GetDirectoryChildIds(long dirId) {
            var ids = new List<long>();

            long? skipTo = null;
            bool finished = false;
            while(!finished) {
                DirChildIdsResult childIds = wrapIntoSessionKeeperRW(client => {
                    return (DirChildIdsResult)client.GetDirChildIds(
                        (IBardCore.OnlineBackup.GetDirChildIds)new DirChildIdsHolder(dirId, skipTo));
                });

                ids.AddRange(childIds.FileIds());

                if(ids.Count > 0) {
                    skipTo = ids[ids.Count - 1];
                }

                finished = childIds.IsLastPart();
            }

            return ids;
        }

        /// <summary>
        /// Pages the synchronized roots for this machine's SID. Each request continues after the Id
        /// of the last root collected.
        /// </summary>
        public ICollection<IRemoteSynchronizedFileData> GetSynchronizedRoots() {
            var roots = new List<IRemoteSynchronizedFileData>();

            long? skipTo = null;
            bool finished = false;
            while(!finished) {
                SynchronizeRootsResult synchronizeRoots = wrapIntoSessionKeeperRW(client => {
                    return (SynchronizeRootsResult)client.GetSynchronizeRoots(
                        (IBardCore.OnlineBackup.GetSynchronizeRoots)new SynchronizeRootsRequest(WindowsPrincipalHelper.MachineSid, skipTo));
                });

                foreach(SynchronizedFile file in synchronizeRoots.Files()) {
                    roots.Add((IRemoteSynchronizedFileData)(SynchronizedFileAdapter)file);
                }

                if(roots.Count > 0) {
                    skipTo = roots[roots.Count - 1].Id;
                }

                finished = synchronizeRoots.IsLastPart();
            }

            return roots;
        }

        /// <summary>
        /// Pages by login, continuing after the last login collected. The loop ends when
        /// GetIsAllowed returns true.
        /// </summary>
        public ICollection<string> GetUsersSharingWith() {
            var users = new List<string>();

            string skipTo = null;
            bool finished = false;
            while(!finished) {
                SharingUsersResult sharingUsers = wrapIntoSessionKeeperRW(client => {
                    return (SharingUsersResult)client.GetUsersSharingWith(
                        (IBardCore.OnlineBackup.GetUsersSharingWith)new UsersSharingWithRequest(skipTo));
                });

                users.AddRange(sharingUsers.GetUsers());

                if(users.Count > 0) {
                    skipTo = users[users.Count - 1];
                }

                finished = sharingUsers.GetIsAllowed();
            }

            return users;
        }

        /// <summary>
        /// Same paging as GetUsersSharingWith, but against GetUsersSharingBy.
        /// </summary>
        public ICollection<string> GetUsersSharingBy() {
            var users = new List<string>();

            string skipTo = null;
            bool finished = false;
            while(!finished) {
                UsersSharingResult sharingUsers = wrapIntoSessionKeeperRW(client => {
                    return (UsersSharingResult)client.GetUsersSharingBy(
                        (IBardCore.OnlineBackup.GetUsersSharingBy)new UsersSharingByRequest(skipTo));
                });

                users.AddRange(sharingUsers.GetUsers());

                if(users.Count > 0) {
                    skipTo = users[users.Count - 1];
                }

                finished = sharingUsers.GetIsAllowed();
            }

            return users;
        }

        public ICollection<IRemoteFileData> GetRootsSharedWithUser(string userLogin) {
            return collectRootFiles(lastFileId => wrapIntoSessionKeeperRW(client => (SharedRootsResponse)client.GetRootsSharedWithUser(
                (IBardCore.OnlineBackup.GetRootsSharedWithUser)new SharedRootsRequest(userLogin, lastFileId))));
        }

        public ICollection<IRemoteFileData> GetRootsSharedByUser(string userLogin) {
            return collectRootFiles(lastFileId => wrapIntoSessionKeeperRW(client => (SharedRootsResult)client.GetRootsSharedByUser(
                (IBardCore.OnlineBackup.GetRootsSharedByUser)new GetRootsSharedByUserRequest(userLogin, lastFileId))));
        }

        /// <summary>
        /// Privileges are paged by user login. The next page starts after the UserLogin of the last
        /// privilege collected.
        /// </summary>
        public ICollection<ISharingPrivileges> GetSharingInfo(long fileId) {
            var privileges = new List<ISharingPrivileges>();

            string skipTo = null;
            bool finished = false;
            while(!finished) {
                FileSharingInfoResult sharingInfo = wrapIntoSessionKeeperRW(client => {
                    return (FileSharingInfoResult)client.GetFileSharingInfo(
                        (IBardCore.OnlineBackup.GetFileSharingInfo)new FileSharingInfoBuilder(fileId, skipTo));
                });

                foreach(UserFilePrivilegesWrapper pW in sharingInfo.GetPrivileges()) {
                    privileges.Add(pW);
                }

                if(privileges.Count > 0) {
                    skipTo = privileges[privileges.Count - 1].UserLogin;
                }

                finished = sharingInfo.IsLastPart();
            }

            return privileges;
        }

        public IFilePermissions GetFilePermissions(long fileId) {
            return wrapIntoSessionKeeperRW(client => (FilePermissionsResult)client.GetFilePermissions(
                (IBardCore.OnlineBackup.GetFilePermissions)new FilePermissionsHolder(fileId))).GetPermissions();
        }

        public bool HasDescendantSharedToWrite(long dirId) {
            return wrapIntoSessionKeeperRW(client => (SharedToWriteResult)client.HasDescendantSharedToWrite(
                (IBardCore.OnlineBackup.HasDescendantSharedToWrite)new DescendantWriteQuery(dirId))).IsFlagged();
        }

        public bool IsSharedWithWritePrivilege(long fileId) {
            return wrapIntoSessionKeeperRW(client => (IsSharedToWriteResult)client.IsSharedToWrite(
                (IBardCore.OnlineBackup.IsSharedToWrite)new SharedToWriteRequest(fileId))).IsFlagged();
        }

        public bool IsDatabaseFile(long fileId) {
            return wrapIntoSessionKeeperRW(client => (DatabaseFileResult)client.IsDatabaseFile(
                (IBardCore.OnlineBackup.IsDatabaseFile)new DatabaseFileBuilder(fileId))).IsFlagged();
        }

        public bool IsSynchronizationRoot(long fileId) {
            return wrapIntoSessionKeeperRW(client => (SynchronizationRootResult)client.IsSynchronizationRoot(
                (IBardCore.OnlineBackup.IsSynchronizationRoot)new SynchronizationRootBuilder(fileId))).IsFlagged();
        }
        
        public bool IsTwoWaySynchronizationRoot(long fileId) {
            return wrapIntoSessionKeeperRW(client => (TwoWaySyncResult)client.IsTwoWaySync(
                (IBardCore.OnlineBackup.IsTwoWaySync)new TwoWaySyncRequest(fileId))).IsFlagged();
        }

        public bool IsCorporateAccount(string userLogin) {
            bool result = wrapIntoSessionKeeperRW(client => (CorporateAccountResult)client.IsCorporateAccount(
                (IBardCore.OnlineBackup.IsCorporateAccount)new CorporateAccountRequestBuilder(userLogin))).IsFlagged();
            return result;
        }

        public IBardVisualRemotePath GetFileRemotePath(long fileId) {
            return wrapIntoSessionKeeperRW(client => (FileRemotePathResult)client.GetFileRemotePath(
                new IBardCore.OnlineBackup.GetFileRemotePath()
                {
                    fileId = fileId
                })).GetRemotePath();
        }

        /// <summary>
        /// Nothing is returned. The wrappers only check the result's error code.
        /// </summary>
        public void SendInvitation(string eMail, int type) {
            wrapIntoSessionKeeperRW(client => (SendInvitationResult)client.SendInvitation(
                (IBardCore.OnlineBackup.SendInvitation)new SendInvitationBuilder(eMail, type)));
        }

        public bool HasSynchronizedDescendant(IBardVisualRemotePath dirIbardPath) {
            return wrapIntoSessionKeeperRW(client => (DescendantSyncResult)client.HasSynchronizedDescendant(
                (IBardCore.OnlineBackup.HasSynchronizedDescendant)new DescendantCheckRequest(((IBardPath)dirIbardPath).FullPath))).IsFlagged();
        }

        /// <summary>
        /// Paged by full path text, continuing after the full path of the last root collected.
        /// </summary>
        public IEnumerable<IBardVisualRemotePath> GetDescendantSynchronizationRoots(IBardVisualRemotePath dirIbardPath) {
            var roots = new List<IBardVisualRemotePath>();

            string skipTo = null;
            bool finished = false;
            while(!finished) {
                DescendantSyncRootsResult descendantSyncRoots = wrapIntoSessionKeeperRW(client => {
                    return (DescendantSyncRootsResult)client.GetDescendantSyncRoots(
                        (IBardCore.OnlineBackup.GetDescendantSyncRoots)new DescendantSyncRootsRequest(((IBardPath)dirIbardPath).FullPath, skipTo));
                });

                // Each returned root is wrapped as an IBardVisualRemotePath before it is stored.
                roots.AddRange(descendantSyncRoots.GetRoots().Select(sr => IBardVisualRemotePath.Wrap(sr)));

                if(roots.Count > 0) {
                    skipTo = ((IBardPath)roots[roots.Count - 1]).FullPath;
                }

                finished = descendantSyncRoots.IsLastPart();
            }

            return roots;
        }

        /// <summary>
        /// Versions are paged by the Id of the last version collected.
        /// </summary>
        public ICollection<IRemoteFileVersionData> GetFileVersions(long fileId) {
            var revisions = new List<IRemoteFileVersionData>();

            long? skipTo = null;
            bool finished = false;
            while(!finished) {
                FileVersionsResult getFileVersions = wrapIntoSessionKeeperRW(client => {
                    return (FileVersionsResult)client.GetFileVersions(
                        (IBardCore.OnlineBackup.GetFileVersions)new FileVersionsRequest(fileId, skipTo));
                });

                foreach(IBardFileVersionWrapper vW in getFileVersions.GetVersions()) {
                    revisions.Add(vW);
                }

                if(revisions.Count > 0) {
                    skipTo = revisions[revisions.Count - 1].Id;
                }

                finished = getFileVersions.IsLastPart();
            }

            return revisions;
        }

        /// <summary>
        /// Every input revision must carry both FileId and Revision. A null in either makes
        /// Nullable.Value throw InvalidOperationException before any request is sent. A null list
        /// of differences in the result yields an empty array.
        /// </summary>
        public IFileRevision[] GetFilesRevisionDifferences(IFileRevision[] revisions) {
            IBardCore.OnlineBackup.FileRevision[] requested = new IBardCore.OnlineBackup.FileRevision[revisions.Length];
            for (int i = 0; i < revisions.Length; i++) {
                requested[i] = new IBardCore.OnlineBackup.FileRevision() {
                    f = revisions[i].FileId.Value,
                    fSpecified = true,
                    r = revisions[i].Revision.Value,
                    rSpecified = true
                };
            }

            // The error and difference fields are passed into RevisionDifferencesResult so the
            // wrappers can check the error code.
            RevisionDifferencesResult result = wrapIntoSessionKeeperRW(client => {
                IBardCore.OnlineBackup.GetFilesRevisionDifferencesResponse response = client.GetFilesRevisionDifferences(requested);
                return new RevisionDifferencesResult(response.err, response.frd);
            });

            IList<IFileRevision> differences = new List<IFileRevision>();
            if (result.GetRevisions() != null) {
                foreach (IBardCore.OnlineBackup.FileRevision revision in result.GetRevisions()) {
                    differences.Add(new FileRevisionWrapper(revision));
                }
            }
            return differences.ToArray();
        }

        public ICollection<IRemoteFileData> FindFilesIncluding(long[] longIds, string text) {
            return wrapIntoSessionKeeperRW(client => {
                IBardCore.OnlineBackup.FindTextResponse response = client.FindText((IBardCore.OnlineBackup.FindText)new FindTextWrapper(longIds, text));
                return (FoundFilesResult)response;
            }).GetFiles();
        }

        public IRemoteFileData GetSpecialFolder(SpecialFileType specialFolderTag, string parameter) {
            return wrapIntoSessionKeeperRW(client => (SpecialFolderResult)client.GetSpecialFolder(
                (IBardCore.OnlineBackup.GetSpecialFolder)new SpecialFolderRequest(specialFolderTag, parameter))).GetFile();
        }

        /// <summary>
        /// Collects every page of root files, continuing after the Id of the last file. It then
        /// reorders the list with FileOrderer.OrderParentsFirst before returning it.
        /// </summary>
        private static ICollection<IRemoteFileData> collectRootFiles(RootFilesDelegate getPage) {
            var files = new List<IRemoteFileData>();

            long? skipTo = null;
            bool finished = false;
            while(!finished) {
                FileV2ListResultBase page = getPage(skipTo);

                foreach(IRemoteFileData file in page.Files()) {
                    files.Add(file);
                }

                if(files.Count > 0) {
                    skipTo = files[files.Count - 1].Id;
                }

                finished = page.IsLastPart();
            }

            FileOrderer.OrderParentsFirst(files);
            return files;
        }

        /// <summary>
        /// Collects every page of directory children into one DirectoryData.
        /// </summary>
        private static DirectoryData collectDirectoryData(DirectoryPageDelegate getPage) {
            var directoryData = new DirectoryData();
            var files = new List<IRemoteFileData>();

            long? skipTo = null;
            bool directorySynchronized = false;
            bool finished = false;
            while(!finished) {
                FileListResultBase page = getPage(skipTo);

                foreach(IRemoteFileData file in page.Files()) {
                    files.Add(file);
                }

                if(files.Count > 0) {
                    skipTo = files[files.Count - 1].Id;
                }

                finished = page.IsLastPart();
                // Each page overwrites the flag, so the result carries the synchronized flag from
                // the final page.
                directorySynchronized = page.IsSyncDir();
            }

            directoryData.Files = files;
            directoryData.DirectorySynchronized = directorySynchronized;
            return directoryData;
        }

        /// <summary>
        /// Collects every page of database backup descriptors.
        /// </summary>
        private static List<DBBackupDescriptor> collectDatabaseBackups(DbBackupsDelegate getPage) {
            var descriptors = new List<DBBackupDescriptor>();

            long? skipTo = null;
            bool finished = false;
            while(!finished) {
                DatabaseBackupListResult page = getPage(skipTo);

                foreach(DBBackupDescriptor descriptor in page.Descriptors()) {
                    descriptors.Add(descriptor);
                }

                if(descriptors.Count > 0) {
                    // The id of the last descriptor collected is the start for the next page.
                    skipTo = descriptors[descriptors.Count - 1].id;
                }

                // Also stops on an empty page, so a page with no descriptors ends the loop even
                // when IsLastPart is false.
                finished = page.IsLastPart() || page.Descriptors().Count == 0;
            }

            return descriptors;
        }
        #endregion
    }
}
