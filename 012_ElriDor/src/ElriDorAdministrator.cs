/*
 * Keeps one ServiceFacade per logged-on account, creating and starting facades on demand, and
 * routes GUI, API-trust and handler lookups to them. BeginConnect runs Logon on the thread pool
 * and reports the result through EndConnect. Logon holds _logonPendingLock, reuses a facade with
 * matching credentials or creates one and subscribes to its events, calls Start, and then adds a
 * new facade to _loggedFacades. A facade leaves the list when it reports SignedOut, and GUI status
 * events keep a count of interactive GUIs and may stop facades that no longer have providers.
 * Start runs a one-minute timer that logs default profiles on, backing off after failures.
 */
using System;
using System.Threading;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.Proxy;
using ElriDor.GuiCommunication;
using MiddleLayerSubsystems;
using MiddleLayerSubsystems.Proxy;
using ServiceClientCommon;
using ServiceClientCommon.Exceptions;
using System.Collections.Generic;
using System.Linq;
using IBardCore;
using IBardCore.Communication.Shell;
using IBardCore.Communication.WebServices;
using JalraNia;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Exceptions;
using JalraNia.RemoteCommunication.Exceptions.CriticalExceptions;
using Utils;

namespace ElriDor
{
    internal class ElriDorAdministrator : MarshalByRefObject, IServiceAdministrator
    {
        private readonly IB24Profiles _profileManager;
        private readonly ProfilesMappingManager _profileMappingManager;
        private readonly string _currentDirectory;
        private readonly string _userDataDirectory;
        private readonly string _tempDirectory;

        /// <summary>
        /// Read and written only under _loggedFacadesLock; several readers copy it with ToArray
        /// under the lock and then call the facades outside it.
        /// </summary>
        private readonly List<ServiceFacade> _loggedFacades = new List<ServiceFacade>();
        private readonly object _loggedFacadesLock = new object();
        private readonly ThreadSafeEventWrapper<AutoDecisionPropertiesChangedEventArgs> _autoDecisionPropertiesChanged = new ThreadSafeEventWrapper<AutoDecisionPropertiesChangedEventArgs>();
        /// <summary>
        /// Created by Start and disposed by Stop or DisposeTimer, which then set it back to null.
        /// </summary>
        private System.Threading.Timer _timer;
        /// <summary>
        /// Number of interactive GUIs registered across all facades, changed only under _lock in
        /// SfOnGuiStatusChanged.
        /// </summary>
        private int _noOfInteractiveGuis;
        private readonly bool _isSingleProcess;
        private readonly object _timerLock = new object();
        /// <summary>
        /// The timer callback takes this with Monitor.TryEnter, so a tick that overlaps one still
        /// running returns at once instead of waiting.
        /// </summary>
        private readonly object _autologinLock = new object();
        /// <summary>
        /// Serializes Logon, so two logons with the same credentials cannot both miss in
        /// FindServiceFacade and create two facades. Lookups that take it before
        /// _loggedFacadesLock, in the same order as Logon, wait for any pending logon.
        /// </summary>
        private readonly object _logonPendingLock = new object();
        /// <summary>
        /// Guards _noOfInteractiveGuis and ZeroInteractiveGuiHandler.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// Keyed by Login concatenated with Password. Element 0 holds the last backoff in minutes,
        /// and element 1 holds the timer ticks left before the next attempt. Only the timer
        /// callback uses it, under _autologinLock.
        /// </summary>
        private Dictionary<string, int[]> autologinBlacklist = new Dictionary<string, int[]>();

        /// <summary>
        /// Proxy settings are loaded once here. The current, user-data and temp directories are
        /// also captured once, so later changes to Environment.CurrentDirectory do not show in the
        /// properties.
        /// </summary>
        public ElriDorAdministrator(IB24Profiles profilesManager, ProfilesMappingManager mappingManager, bool isSingleProcess)
        {
            if (profilesManager == null)
            {
                throw new ArgumentNullException("profilesManager");
            }
            if (mappingManager == null)
            {
                throw new ArgumentNullException("mappingManager");
            }

            _isSingleProcess = isSingleProcess;
            _profileManager = profilesManager;
            _profileMappingManager = mappingManager;
            GalraRixProxy.LoadProxy(new RegistyApplicationSettings());

            _currentDirectory = Environment.CurrentDirectory;
            _userDataDirectory = CoreSettings.UserDataDirectory;
            _tempDirectory = CoreSettings.TempDir;
        }


        #region IServiceAdministrator Members

        public IURLs GetUrlsByLang()
        {
            // The feed is built per call against the configured servers and disposed as soon as
            // the URLs are read.
            using (OnlineBackup.OnlineBackupFeed feed = new OnlineBackup.OnlineBackupFeed(
                new IBardCore.Communication.RSWSServersAddressing(IBardCore.Communication.ServersConfigurationSection.GetConfiguration()), _profileManager))
            {
                return feed.GetUrlsByLang();
            }
        }

        protected virtual void OnAutoDecisionPropertiesChanged(AutoDecisionPropertiesChangedEventArgs e)
        {
            _autoDecisionPropertiesChanged.Raise(this, e);
        }

        public string CurrrentUserDirectory
        {
            get
            {
                return _currentDirectory;
            }
        }

        public string UserDataDirectory
        {
            get
            {
                return _userDataDirectory;
            }
        }

        public string TempDirectory
        {
            get
            {
                return _tempDirectory;
            }
        }

        private IB24Profiles ProfileMagnager
        {
            get { return _profileManager; }
        }

        /// <summary>
        /// Begins the connect.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        public IAsyncResult BeginConnect(ISidCredentials credentials, string sidToLogout, AsyncCallback callback, object state)
        {
            if (credentials == null)
            {
                throw new ArgumentNullException("credentials");
            }

            ManualResetEvent waitHandle;

            ConnectToIBardAsyncResult asyncResult = new ConnectToIBardAsyncResult(out waitHandle, state);

            System.Threading.ThreadPool.QueueUserWorkItem(delegate
            {
                Exception exceptionThrown = null;

                try
                {
                    asyncResult.ServiceFacade = Logon(credentials, sidToLogout);
                }
                catch (Exception ex)
                {
                    Logger.WriteException(ex);
                    exceptionThrown = ex;
                }
                finally
                {
                    asyncResult.SetAsCompleted();

                    SignalCallback(callback, waitHandle, asyncResult, exceptionThrown);
                }
            });


            return asyncResult;
        }

        /// <summary>
        /// Matches when the facade's system login or email equals the given login and the password
        /// is equal; returns null when nothing matches.
        /// </summary>
        private ServiceFacade FindServiceFacade(ISidCredentials credentials)
        {
            ServiceFacade sf;
            
            lock (_loggedFacadesLock)
            {
                sf = _loggedFacades.FirstOrDefault(sf1 => (sf1.Credentials.SystemLogin == credentials.Login || sf1.Credentials.Email == credentials.Login)
                    && sf1.Credentials.Password == credentials.Password);
            }
            
            return sf;
        }

        /// <summary>
        /// Returns the first facade whose profile hash equals profileId, or null. Because it takes
        /// the pending-logon lock first, it returns only after any logon in progress has been
        /// registered.
        /// </summary>
        public IServiceFacade FindServiceFacadeByProfileHash(string profileId)
        {
            ServiceFacade sf;
            lock (_logonPendingLock)
            lock (_loggedFacadesLock)
            {
                sf = _loggedFacades.FirstOrDefault(sf1 => sf1.LoggedUserContext.ProfileHash == profileId);
            }
            return sf;
        }

        /// <summary>
        /// Returns the first facade with an interactive GUI for this SID, or null; unlike
        /// FindHandler, HasInteractiveGui is called while the list lock is held.
        /// </summary>
        public IServiceFacade FindServiceFacadeWithGui(string sid)
        {
            ServiceFacade sf;
            lock (_logonPendingLock)
            lock (_loggedFacadesLock)
            {
                sf = _loggedFacades.FirstOrDefault(sf1 => sf1.HasInteractiveGui(new GuiProviderContext(sid)));
            }
            return sf;
        }

        /// <summary>
        /// Ends the connect.
        /// </summary>
        /// <param name="result">The result.</param>
        public IServiceFacade EndConnect(IAsyncResult result)
        {
            ConnectToIBardAsyncResult asyncResult = result as ConnectToIBardAsyncResult;

            if (asyncResult == null)
            {
                throw new ArgumentNullException("result");
            }

            if (asyncResult.ExceptionThrown != null)
            {
                if (!(asyncResult.ExceptionThrown is InvalidLogonArgumentsException))
                {
                    Logger.WriteException(asyncResult.ExceptionThrown);
                    Logger.WriteText("Rethrowing exception");
                }

                throw asyncResult.ExceptionThrown;
            }

            if (!asyncResult.IsCompleted)
            {
                Logger.WriteText("Wrong login state");
                throw new NotLoggedInException();
            }

            return asyncResult.ServiceFacade;
        }

        private void DisposeTimer()
        {
            lock (_timerLock)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        [Obsolete]
        public bool ResetDefaultProfile(string userSid)
        {
            _profileManager.RemoveDefaultProfile(userSid);
            return true;
        }

        [Obsolete]
        public bool ResetDefaultProfile()
        {
            // An empty string is passed in place of a user SID.
            _profileManager.RemoveDefaultProfile(String.Empty);
            return true;
        }

        [Obsolete]
        public void SetAsDefaultProfile(IB24Credentials credentials, string userSid, bool windows)
        {
            ProfileMagnager.SetDefaultProfile(credentials, userSid, windows);
        }

        public void SetAutoLoginService(IB24Credentials profile, bool value)
        {
            ProfileMagnager.SetAutoLoginService(profile, value);
        }

        public void SetAutoLoginGUI(IB24Credentials profile, bool value)
        {
            ProfileMagnager.SetAutoLoginGUI(profile, value);
        }

        public bool RemoveProfile(string login, string sid)
        {
            ProfileMagnager.RemoveCredentialsByLogin(login, sid, true);
            return true;
        }

        public IList<IB24Credentials> GetProfiles(string sid)
        {
            return ProfileMagnager.GetProfiles(sid);
        }

        public IB24Credentials GetDefaultProfile(string userSid)
        {
            return ProfileMagnager.GetDefaultUser(userSid);
        }

        /// <summary>
        /// Setting replaces the process-wide default proxy and writes it to the registry settings
        /// at once.
        /// </summary>
        public IProxyProperties ProxyProperties
        {
            get { return GalraRixProxy.DefaultProxyProperties; }
            set
            {
                GalraRixProxy.DefaultProxyProperties = value;
                GalraRixProxy.SaveProxy(new RegistyApplicationSettings());
            }
        }

        public bool SingleProcess
        {
            get { return _isSingleProcess; }
        }

        #endregion

        /// <summary>
        /// The whole method runs under _logonPendingLock. Start is called on both a reused facade
        /// and a new one, so a second logon of the same account goes through the facade already
        /// running.
        /// </summary>
        private ServiceFacade Logon(ISidCredentials credentials, string sidToLogout)
        {
            lock (_logonPendingLock)
            {
                ServiceFacade facade = FindServiceFacade(credentials);

                bool shouldRegister = facade == null;

                if (shouldRegister)
                {
                    facade = new ServiceFacade(ProfileMagnager, _profileMappingManager);

                    facade.LogonStatusChanged += SfOnLogonStatusChanged;
                    facade.GuiStatusChanged += SfOnGuiStatusChanged;
                }

                // if there are two logons of same user, we must synchronize them (they will communicate with same active gui)
                facade.Start(credentials, sidToLogout);

                // The facade is added only after Start returns, so if Start throws, the new facade
                // never enters _loggedFacades and the exception goes to the caller.
                if (shouldRegister)
                {
                    lock (_loggedFacadesLock)
                    {
                        _loggedFacades.Add(facade);
                    }
                }

                return facade;
            }
        }


        /// <summary>
        /// Runs under _lock. A registration with an interactive change adds one to the count. An
        /// unregistration subtracts one, runs the zero handler at zero, and may stop the facade;
        /// any other action only checks whether to stop. Example: with a count of 2, the first
        /// interactive unregistration leaves 1 and no handler runs, and the second reaches 0 and
        /// runs the handler, such as the restart set by RequestRestart.
        /// </summary>
        private void SfOnGuiStatusChanged(object sender, GuiStatusChangedEventArgs args)
        {
            ServiceFacade serviceFacade = sender as ServiceFacade;

            lock (_lock)
            {
                if (args.StatusChangeAction == ChangeAction.Registered)
                {
                    if (args.InteractiveChanged)
                    {
                        _noOfInteractiveGuis++;
                    }
                }
                else if (args.StatusChangeAction == ChangeAction.UnRegistred)
                {
                    if (args.InteractiveChanged)
                    {
                        _noOfInteractiveGuis--;
                        if (_noOfInteractiveGuis == 0 && ZeroInteractiveGuiHandler != null)
                        {
                            ZeroInteractiveGuiHandler();
                        }
                    }

                    StopIfNecessary(args, serviceFacade);
                }
                else
                {
                    StopIfNecessary(args, serviceFacade);
                }
            }
        }

        private void StopIfNecessary(GuiStatusChangedEventArgs args, ServiceFacade sf)
        {
            // The facade is stopped with false once no providers remain, unless it is a corporate
            // default profile, which keeps running without a GUI.
            if (!args.HasAnyRegistratedProviders && !ShouldAutoLogin(sf))
            {
                sf.Stop(false);
            }
        }

        private bool ShouldAutoLogin(ServiceFacade serviceFacade)
        {
            // If Credentials is not an ISidCredentials, the cast gives null and is compared
            // against the default users as such.
            ISidCredentials credentials = serviceFacade.Credentials as ISidCredentials;

            return _profileManager.GetDefaultUsers()
                .Any(defaultUser => defaultUser.Equals(credentials))
                && serviceFacade.IsCorporateAccount();
        }

        private void SfOnLogonStatusChanged(object sender, LogonStatusEventArgs logonStatusEventArgs)
        {
            ServiceFacade serviceFacade = sender as ServiceFacade;

            // On SignedOut the handler is detached and the facade is removed, so the next Logon
            // with the same credentials builds a new facade.
            if (logonStatusEventArgs.Status == LogonStatus.SignedOut)
            {
                serviceFacade.LogonStatusChanged -= SfOnLogonStatusChanged;
                lock (_loggedFacadesLock)
                {
                    _loggedFacades.Remove(serviceFacade);
                    Logger.WriteText("Remove facade of user '{0}' from logged collection", serviceFacade.Credentials.Login);
                }
            }
            return;
        }

        #region IAppRestarter Members

        /// <summary>
        /// Throws when more than one interactive GUI is registered. Otherwise the restart is
        /// deferred: RestartNow becomes the zero-GUI handler and runs when the last interactive GUI
        /// unregisters. RequestRestart is then called outside _lock.
        /// </summary>
        public void RequestRestart()
        {
            lock (_lock)
            {
                if (_noOfInteractiveGuis > 1)
                {
                    throw new Exception("More than one gui is active");
                }
                ZeroInteractiveGuiHandler = AppRestarter.RestartNow;
            }

            AppRestarter.RequestRestart();
        }

        #endregion

        /// <summary>
        /// Facades are asked in list order on a snapshot taken under the lock. The first Permanent,
        /// OnlyNow or Undecided answer is returned, and any other level moves on to the next
        /// facade. With no facades, or none giving those three, the result is Undecided.
        /// </summary>
        public ApplicationTrustLevel CanUseApi(string pathProcessImage, GuiProviderContext guiContext)
        {
            ServiceFacade[] serviceFacades;

            lock (_loggedFacadesLock)
            {
                serviceFacades = _loggedFacades.ToArray();
            }

            foreach (var serviceFacade in serviceFacades)
            {
                ApplicationTrustLevel result = serviceFacade.CanUseApi(pathProcessImage, guiContext);

                // 020's names: Permanent (was AcceptedManualyByUser), OnlyNow (AcceptedAutomaticly), Undecided (NotSpecified).
                if (result == ApplicationTrustLevel.Permanent || result == ApplicationTrustLevel.OnlyNow
                    || result == ApplicationTrustLevel.Undecided)
                {
                    return result;
                }
            }

            return ApplicationTrustLevel.Undecided;
        }

        /// <summary>
        /// Null until RequestRestart assigns it; invoked under _lock when the interactive GUI count
        /// reaches zero.
        /// </summary>
        private Action ZeroInteractiveGuiHandler { get; set; }

        /// <summary>
        /// The exception is stored before the wait handle is set, so a thread woken by the handle
        /// already sees it. The callback, if any, runs last on the worker thread.
        /// </summary>
        private static void SignalCallback(AsyncCallback callback, ManualResetEvent waitHandle, ConnectToIBardAsyncResult asyncResult, Exception exception)
        {
            asyncResult.ExceptionThrown = exception;
            waitHandle.Set();

            if (callback != null)
            {
                callback(asyncResult);
            }
        }

        /// <summary>
        /// Assigned from within this assembly; RequestRestart dereferences AppRestarter, so it must
        /// be set before that call.
        /// </summary>
        public IAutoUpdater AutoUpdaterService { get; internal set; }

        public IAppRestarter AppRestarter { get; internal set; }

        public LocalFilesIBardOperationsHandler FindContextMenuHandler(string sid)
        {
            return FindHandler(sid, serviceFacade => serviceFacade.ContextMenuHandler);
        }

        public RequestHandlerFactory FindVirtualDriveHandler(string sid)
        {
            return FindHandler(sid, serviceFacade => serviceFacade.VirtualDriveHandler);
        }

        /// <summary>
        /// Uses a snapshot of the list and returns the selected handler of the first facade with an
        /// interactive GUI for the SID. When none matches, it returns default(TResult), which is
        /// null for these handler types.
        /// </summary>
        private TResult FindHandler<TResult>(string sid, Func<ServiceFacade, TResult> func)
        {
            ServiceFacade[] serviceFacades;
            lock (_loggedFacadesLock)
            {
                serviceFacades = _loggedFacades.ToArray();
            }

            foreach (var serviceFacade in serviceFacades)
            {
                if (serviceFacade.HasInteractiveGui(new GuiProviderContext(sid)))
                {
                    return func(serviceFacade);
                }
            }

            return default(TResult);
        }

        public void Start()
        {
            // The timer fires at once and then every minute. Each tick first drops blacklist
            // entries whose default profile no longer exists. It then tries Logon for every
            // default profile whose countdown is zero.
            _timer = new System.Threading.Timer(_ =>
            {
                if (!Monitor.TryEnter(_autologinLock))
                {
                    return;
                }
                try
                {
                IB24Credentials[] defaultUsers = ProfileMagnager.GetDefaultUsers();

                var usersToRemove = new List<string>();

                foreach (string userdata in autologinBlacklist.Keys)
                {
                    IB24Credentials[] defaults = defaultUsers;
                    // Matching uses the same Login plus Password concatenation as the keys.
                    if (!defaults.Any(c=>c.Login + c.Password == userdata))
                    { 
                        usersToRemove.Add(userdata);
                    }
                }
                foreach (string user in usersToRemove)
                {
                    autologinBlacklist.Remove(user);
                }

                foreach (IB24Credentials credential in defaultUsers)
                {
                    if (!autologinBlacklist.ContainsKey(credential.Login + credential.Password))
                    {
                        autologinBlacklist.Add(credential.Login + credential.Password, new int[2]);
                    }
                    int iTry = autologinBlacklist[credential.Login + credential.Password][0];
                    int count = autologinBlacklist[credential.Login + credential.Password][1];
                    if (count == 0)
                    {
                        try
                        {
                            // A profile that is already logged on is found by Logon, and its
                            // facade is started again.
                            Logon(credential, null);
                            autologinBlacklist[credential.Login + credential.Password][0] = 0;
                            autologinBlacklist[credential.Login + credential.Password][1] = 0;
                        }
                        catch (ConnectionLostException)
                        {
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteException(ex);
                            if (ex is WebServiceLogOnFailedException || ex is ClientVersionInvalidException || ex is AccountException)
                            {
                                // The backoff starts at 15 minutes and then doubles the previous
                                // value up to a cap of 120: 15, 30, 60, 120, and then 120 again
                                // because 240 is capped. Other exceptions set no backoff, so the
                                // profile is retried on the next tick.
                                int tryTime = Math.Min(iTry == 0 ? 15 : iTry * 2, 120);
                                autologinBlacklist[credential.Login + credential.Password][0] = tryTime;
                                count = tryTime;
                                Logger.WriteText("Next {0} login attempt in {1} minutes", credential.Login, count);
                            }
                        }
                    }
                    // The countdown never goes below zero. After a 15-minute backoff, 14 is stored
                    // here. Later ticks read 14 down to 1, so the next attempt comes 15 ticks
                    // after the failure.
                    autologinBlacklist[credential.Login + credential.Password][1] = Math.Max(count - 1, 0);
                }
                }
                finally
                {
                    Monitor.Exit(_autologinLock);
                }
            }, null, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }

        public void Stop()
        {
            // The timer is disposed before the facades are stopped, so no autologin tick starts a
            // new logon after this point. Each registered facade is then stopped with true.
            _timer.Dispose();
            _timer = null;

            ServiceFacade[] serviceFacades;
            lock (_loggedFacadesLock)
            {
                serviceFacades = _loggedFacades.ToArray();
            }

            foreach (var serviceFacade in serviceFacades)
            {
                serviceFacade.Stop(true);
            }
        }

        public IServiceFacade ConnectToLoggedAccount(string user, string sid)
        {
            ServiceFacade[] serviceFacades;
            lock (_loggedFacadesLock)
            {
                serviceFacades = _loggedFacades.ToArray();
            }

            // Matches on system login or email plus an interactive GUI for the SID; the password
            // is not compared, unlike in FindServiceFacade. Returns null when nothing matches.
            var account = serviceFacades.Where(sf => (sf.Credentials.SystemLogin == user || sf.Credentials.Email == user) && sf.HasInteractiveGui(new GuiProviderContext(sid)));
            if (!account.Any())
            {
                return null;
            }
            else
            {
                return account.First();
            }
        }
    }
}
