/*
 * Logs a user on through a service administrator, either on a background thread or synchronously,
 * and manages the saved login profiles. Both entry points share an internal method that raises the
 * started event, marks the state as logging and hands a state object to a worker delegate. The
 * worker connects, registers a GUI provider, records the credentials and state, runs the one-time
 * success action and raises the ended event. On failure it resets the state, runs the one-time
 * failure action and usually raises the failed event. The administrator and GUI provider come from
 * Unity injection and must be set before any login or profile call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using IBardClient.WPF_Model;
using IBardCore;
using IBardCore.Communication.WebServices;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using IWshRuntimeLibrary;
using Language;
using Resource = Language.Resource;
using galraRix.Bootstrapper.Client.ServiceStarting;
using ServiceClientCommon;
using ServiceClientCommon.Exceptions;
using Utils;
using Utils.Helpers;
using selriFen.WPF_Model.Objects;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists;
using Unity;
using File = System.IO.File;

namespace selriFen.WPF_Model.Services
{
    public class LoginService : ServiceBase
    {
        /// <summary>
        /// These wrappers back the public events; they are raised from the login thread or a pool
        /// thread, not from the caller's thread.
        /// </summary>
        readonly ThreadSafeEventWrapper<LogingEndedEventArgs> _logingEnded = new ThreadSafeEventWrapper<LogingEndedEventArgs>();
        readonly ThreadSafeEventWrapper<LoginFailedEventArgs> _logingFailed = new ThreadSafeEventWrapper<LoginFailedEventArgs>();
        readonly ThreadSafeEventWrapper<EventArgs> _profileRemoved = new ThreadSafeEventWrapper<EventArgs>();
        readonly ThreadSafeEventWrapper<EventArgs> _logingStarted = new ThreadSafeEventWrapper<EventArgs>();

        /// <summary>
        /// Each one-time action runs on the next matching outcome and is then cleared, so it fires
        /// at most once per assignment.
        /// </summary>
        Action _loginSuccessfulOneTimeAction;
        Action _loginFailedOneTimeAction;
        /// <summary>
        /// Set to Logging while an attempt runs, Logged on success, and Unlogged on failure or
        /// logout.
        /// </summary>
        LoginState _loginState;
        IB24Credentials _ib24Credentials;
        IServiceAdministrator _currentServiceAdministrator;
        IGuiProvider _guiProvider;
        IServiceFacade _serviceFacade;

        /// <summary>
        /// Looks up the default profile for the current Windows user's SID. It returns null when
        /// there is none, so callers must check for null before waiting on the result. Automatic
        /// login passes setDefault as true and no SID to log out.
        /// </summary>
        public IAsyncResult BeginTryToLogOnAutomaticallyAndStartService()
        {
            var savedCredentials = _currentServiceAdministrator.GetDefaultProfile(Utils.Helpers.WindowsPrincipalHelper.UserSid);
            if (savedCredentials != null)
            {
                return BeginLogOnAndStartService(savedCredentials, true, null);
            }
            return null;
        }

        /// <summary>
        /// Returns at once. The result's wait handle is signalled only after LogOnAsyncProc returns
        /// on the new thread. Success or failure is not carried by the IAsyncResult, so callers
        /// must use the login events.
        /// </summary>
        public IAsyncResult BeginLogOnAndStartService(ISidCredentials credentials, bool setDefault, string sidToLogout)
    {
        var result = new AsyncLoginResult();
        BeginLogOnAndStartServiceInternal(credentials, setDefault, sidToLogout, (state) =>
        {
            var thr = new ThreadStart(() => { LogOnAsyncProc(state); result.Complete(); });
            // The thread is a background thread, so a login still in progress does not keep the
            // process alive at shutdown.
            var loginThread = new Thread(thr) { Name = "Login Thread", IsBackground = true };
            loginThread.Start();
        });
        return result;
    }

        /// <summary>
        /// The started event and the Logging state are set on the caller's thread before the worker
        /// runs, so listeners always see the start before any ended or failed event.
        /// </summary>
        void BeginLogOnAndStartServiceInternal(ISidCredentials credentials, bool setDefault, string sidToLogout, Action<LogOnAsyncProcState> loginMethod)
        {
            OnLoginStarted(new LogingStartedEventArgs(credentials, setDefault));
            _loginState = LoginState.Logging;
            var logOnAsyncProcState = new LogOnAsyncProcState(credentials, setDefault, sidToLogout);
            loginMethod(logOnAsyncProcState);
        }

        /// <summary>
        /// The delegate runs LogOnAsyncProc inline, so result is assigned before the return and the
        /// caller is blocked for the whole connect.
        /// </summary>
        public bool LogOnAndStartService(ISidCredentials credentials, bool setDefault, string sidToLogout)
        {
            bool result = false;
            BeginLogOnAndStartServiceInternal(credentials, setDefault, sidToLogout, (state) => { result = LogOnAsyncProc(state); });
            return result;
        }

        bool LogOnAsyncProc(LogOnAsyncProcState logOnWorkAsyncProcState)
        {
            var credentials = logOnWorkAsyncProcState.Credentials;
            var setDefault = logOnWorkAsyncProcState.SetDefault;
            try
            {
                // A missing administrator becomes ServiceNotAvaliableException, so it takes the
                // general failure path, where HandleLoginFailedException logs its message.
                if (_currentServiceAdministrator == null) { throw new ServiceNotAvaliableException(); }
                // Blocks this thread until the connect completes; the facade from EndConnect is
                // used by every later call in this class.
                var async = _currentServiceAdministrator.BeginConnect(credentials, logOnWorkAsyncProcState.SidToLogout, null, null);
                async.AsyncWaitHandle.WaitOne();
                _serviceFacade = _currentServiceAdministrator.EndConnect(async);
                // In single-process mode the provider object itself is registered. Otherwise the
                // facade gets the remoting address, and the static field holds this provider only
                // for the length of that call, so GuiServiceProvider returns it during
                // registration and null afterwards.
                if (_currentServiceAdministrator.SingleProcess)
                {
                    _serviceFacade.RegisterProvider(_guiProvider);
                }
                else
                {
                    GuiServiceProvider.CurrentGuiProvider = _guiProvider;
                    _serviceFacade.RegisterProvider(GuiServiceProvider.HostAddress);
                    GuiServiceProvider.CurrentGuiProvider = null;
                }
                // The credentials must be IB24Credentials. Any other ISidCredentials makes the
                // cast throw after registration, and the general catch then reports a failed
                // login.
                _ib24Credentials = (IB24Credentials)credentials;
                _loginState = LoginState.Logged;
                // The success action runs before the ended event is raised.
                ExecuteLoginSuccessfulOneTimeAction();
                OnLogingEnded(new LogingEndedEventArgs(credentials, setDefault));
                // Shortcut creation is attempted only when HomeRemoteDir is set, though the
                // shortcut targets ProfileSyncPath. Its errors are only logged, so they never turn
                // a completed login into a failure.
                try
                {
                    if (_serviceFacade.LoggedUserContext.HomeRemoteDir != null)
                    {
                        AddShortcutToProfileSyncPath(_serviceFacade.LoggedUserContext.ProfileSyncPath, credentials.Login);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteException(ex);
                }
                return true;
            }
            catch (ServiceStartException ex)
            {
                // A ServiceStartException logs only its message, not the stack trace.
                _loginState = LoginState.Unlogged;
                Logger.WriteText(ex.Message);
                ExecuteLoginFailedOneTimeAction();
                InvokeLoginFailed(new LoginFailedEventArgs(ex, credentials, setDefault));
                return false;
            }
            catch (ThreadAbortException ex)
            {
                // ResetAbort cancels the abort so the method can return false. This path raises no
                // failed event, only the one-time failure action.
                Thread.ResetAbort();
                _loginState = LoginState.Unlogged;
                Logger.WriteException(ex);
                ExecuteLoginFailedOneTimeAction();
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception is logged in full here, and then passed to
                // InvokeLoginFailed.
                _loginState = LoginState.Unlogged;
                Logger.WriteException(ex);
                ExecuteLoginFailedOneTimeAction();
                InvokeLoginFailed(new LoginFailedEventArgs(ex, credentials, setDefault));
                return false;
            }
        }

        /// <summary>
        /// The action is cleared only after it returns. If it throws, it stays set and runs again
        /// on the next call.
        /// </summary>
        public void ExecuteLoginSuccessfulOneTimeAction()
        {
            if (_loginSuccessfulOneTimeAction != null)
            {
                _loginSuccessfulOneTimeAction();
                _loginSuccessfulOneTimeAction = null;
            }
        }

        /// <summary>
        /// The success path never clears this action, so a failure action set before a successful
        /// login stays pending until some later failure.
        /// </summary>
        public void ExecuteLoginFailedOneTimeAction()
        {
            if (_loginFailedOneTimeAction != null)
            {
                _loginFailedOneTimeAction();
                _loginFailedOneTimeAction = null;
            }
        }

        /// <summary>
        /// Work runs on a pool thread. LogingOut is raised before the state and credentials are
        /// cleared, and the result completes even when unregistering fails.
        /// </summary>
        public IAsyncResult LogoutAsync()
        {
            var logoutResult = new AsyncLoginResult();
            ThreadPool.QueueUserWorkItem((o) =>
                                             {
                                                 OnLogingOut();
                                                 _loginState = LoginState.Unlogged;
                                                 _ib24Credentials = null;
                                                 try
                                                 {
                                                     _serviceFacade.UnRegisterProvider(_guiProvider);
                                                 }
                                                 catch (Exception ex)
                                                 {
                                                     Logger.WriteException(ex);
                                                     //Nothing to do, There is high possibility that remote provider excists
                                                 }
                                                 logoutResult.Complete();
                                             });
            return logoutResult;
        }


        /// <summary>
        /// A plain event, raised from the pool thread in LogoutAsync.
        /// </summary>
        public event EventHandler<System.EventArgs> LogingOut;

        public void OnLogingOut()
        {
            if (LogingOut != null)
                LogingOut(this, EventArgs.Empty);
        }


        public void OnProfileRemoved()
        {
            if (_profileRemoved != null)
                _profileRemoved.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// The default argument is an empty SID, which GetProfiles and IsDefaultProfile rely on.
        /// BeginTryToLogOnAutomaticallyAndStartService passes the current Windows user's SID
        /// instead.
        /// </summary>
        public ISidCredentials GetDefaultProfile(string userSid = "")
        {
            var result = _currentServiceAdministrator.GetDefaultProfile(userSid);
            return result;
        }

        /// <summary>
        /// An existing default for this SID is kept. Only when there is none are the current
        /// login's credentials marked for automatic login, so this is meaningful only after a
        /// successful login.
        /// </summary>
        public void SetAsDefaultProfile(string userSid)
        {
            var currentProfile = _currentServiceAdministrator.GetDefaultProfile(userSid);
            if (currentProfile == null)
                _currentServiceAdministrator.SetAutoLoginGUI(_ib24Credentials, true);
        }

        public IB24CredentialsCollection GetProfiles()
        {
            var list = _currentServiceAdministrator.GetProfiles(Utils.Helpers.WindowsPrincipalHelper.UserSid);
            var diufaultProfile = GetDefaultProfile();

            // Each profile becomes a view model flagged as default by Equals against the default
            // profile. Its RemoveAction goes to the overload that asks the user to confirm.
            return new IB24CredentialsCollection(list, item => new IB24CredentialsVM(item, item.Equals(diufaultProfile)) { RemoveAction = RemoveProfile });
        }

        /// <summary>
        /// The profile is removed only when the user answers Yes.
        /// </summary>
        public void RemoveProfile(IB24CredentialsVM credential)
        {
            if (_guiProvider.ShowRemoveProfileConfirmation(credential.Login) == YesNoDialogResult.Yes)
                RemoveProfile(credential.Login, credential.Sid);
        }

        /// <summary>
        /// Equals against a null default returns false when no default exists. The credentials
        /// argument itself must not be null.
        /// </summary>
        public bool IsDefaultProfile(ISidCredentials credentials)
        {
            var defaultProfile = GetDefaultProfile();
            return credentials.Equals(defaultProfile);
        }

        /// <summary>
        /// This overload asks for no confirmation and raises ProfileRemoved after each removal.
        /// </summary>
        public void RemoveProfile(string userName, string sid)
        {
            _currentServiceAdministrator.RemoveProfile(userName, sid);
            OnProfileRemoved();
        }

        /// <summary>
        /// This needs a connected facade. The user profile is read before the password is saved,
        /// and its login and email are then used for the duplicate check.
        /// </summary>
        public void SavePassword(IB24Credentials credentials)
        {
            var userProfile = _serviceFacade.UserActionsFacade.GetUserProfile();
            _serviceFacade.SavePassword(credentials, true);
            _serviceFacade.CheckProfileDuplicate(credentials.Login, userProfile.Login, userProfile.Email, credentials.Sid);
        }

        public event EventHandler<LogingEndedEventArgs> LogingSuccessful { add { _logingEnded.AddHandler(value); } remove { _logingEnded.RemoveHandler(value); } }
        public event EventHandler<LoginFailedEventArgs> LogingFailed { add { _logingFailed.AddHandler(value); } remove { _logingFailed.RemoveHandler(value); } }
        public event EventHandler<EventArgs> ProfileRemoved { add { _profileRemoved.AddHandler(value); } remove { _profileRemoved.RemoveHandler(value); } }

        void OnLoginStarted(LogingStartedEventArgs eventArgs)
        {
            _logingStarted.Raise(this, eventArgs);
        }

        void OnLogingEnded(LogingEndedEventArgs e)
        {
            _logingEnded.Raise(this, e);
        }

        /// <summary>
        /// Logging of the specific exception types happens before the failed event is raised.
        /// </summary>
        void InvokeLoginFailed(LoginFailedEventArgs e)
        {
            HandleLoginFailedException(e);
            _logingFailed.Raise(this, e);
        }

        /// <summary>
        /// EJBException and WebException are logged in full, and ServiceNotAvaliableException only
        /// by message. Other types add nothing here beyond the logging in LogOnAsyncProc.
        /// </summary>
        void HandleLoginFailedException(LoginFailedEventArgs e)
        {
            var failedException = e.ExceptionRaised;
            if (failedException is EJBException)
                Logger.WriteException(failedException);

            if (failedException is WebException)
                Logger.WriteException(failedException);

            if (failedException is ServiceNotAvaliableException)
                Logger.WriteText("Handling " + failedException.Message);
        }

        /// <summary>
        /// Set this before starting a login to run code once on the next success.
        /// </summary>
        public Action LoginSuccessfulOneTimeAction
        {
            get { return _loginSuccessfulOneTimeAction; }
            set { _loginSuccessfulOneTimeAction = value; }
        }

        public Action LoginFailedOneTimeAction
        {
            get { return _loginFailedOneTimeAction; }
            set { _loginFailedOneTimeAction = value; }
        }

        public IB24Credentials Credentials
        {
            get { return _ib24Credentials; }
        }

        /// <summary>
        /// Publicly settable, but each login or logout overwrites it.
        /// </summary>
        public LoginState LoginState
        {
            get { return _loginState; }
            set { _loginState = value; }
        }

        public IServiceFacade ServiceFacade
        {
            get { return _serviceFacade; }
        }

        /// <summary>
        /// Unity calls this after construction. The login and profile methods dereference both
        /// fields.
        /// </summary>
        [InjectionMethod]
        public void Inject(IServiceAdministrator serviceAdministrator, IGuiProvider guiProvider)
        {
            _currentServiceAdministrator = serviceAdministrator;
            _guiProvider = guiProvider;
        }

        /// <summary>
        /// Creates a shortcut to the sync folder on the desktop and, when present, in the Links
        /// folder.
        /// </summary>
        public static void AddShortcutToProfileSyncPath(string profileSyncPath, string userName)
        {
            // The icon is the bootstrapper executable, looked for beside this assembly and then
            // one directory up. When it is in neither place, the parent-directory path is still
            // used.
            string appLocation = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            string iconPath = Path.Combine(appLocation, Resource.ClientBootstraperNameExe);
            if (!File.Exists(iconPath))
            {
                appLocation = Directory.GetParent(appLocation).FullName;
                iconPath = Path.Combine(appLocation, Resource.ClientBootstraperNameExe);
            }

            var desktopDir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            List<string> list = new List<string>();
            list.Add(desktopDir.FullName);
            // On systems newer than XP, a Links folder that sits beside the desktop folder is also
            // targeted.
            if (WindowsVersioning.IsSystemHigherThanWindowsXP())
            {
                if (desktopDir.Parent.GetDirectories().Any(d => d.Name == "Links"))
                {
                    list.Add(Path.Combine(desktopDir.Parent.FullName, "Links"));

                }
            }
            foreach (string dir in list)
            {
                string fileName = Path.Combine(dir, String.Format("{0}.lnk", Resource.SyncFolderShortcut));
                var shell = new WshShellClass();
                // If the generic shortcut already describes this user, or the user-specific name
                // already exists, the whole method returns. For example, when the desktop already
                // has this user's shortcut, the Links folder is never reached.
                if (File.Exists(fileName))
                {

                    IWshShortcut existingLink = (IWshShortcut)shell.CreateShortcut(fileName);
                    if (existingLink.Description == string.Format(Resource.SyncFolderShortcutProfiledDescription, userName))
                    {
                        return;
                    }
                    fileName = Path.Combine(dir, String.Format("{0}.lnk", String.Format(Resource.SyncFolderShortcutProfiled, userName)));
                    if (File.Exists(fileName))
                    {
                        return;
                    }
                }
                // CreateShortcut only builds the link in memory; nothing is written until Save.
                IWshShortcut link = (IWshShortcut)shell.CreateShortcut(fileName);

                link.TargetPath = profileSyncPath;
                link.Description = string.Format(Resource.SyncFolderShortcutProfiledDescription, userName);
                link.IconLocation = iconPath;
                link.Save();
            }
        }

        /// <summary>
        /// Immutable bundle of the login arguments passed to the worker delegate.
        /// </summary>
        class LogOnAsyncProcState
        {
            readonly string _sidToLogout;
            readonly ISidCredentials _credentials;
            readonly bool _setDefault;

            public LogOnAsyncProcState(ISidCredentials credentials, bool setDefault, string sidToLogout)
            {
                _credentials = credentials;
                _setDefault = setDefault;
                _sidToLogout = sidToLogout;
            }

            public ISidCredentials Credentials { get { return _credentials; } }

            public bool SetDefault { get { return _setDefault; } }

            public string SidToLogout { get { return _sidToLogout; } }
        }

        /// <summary>
        /// A minimal IAsyncResult whose AsyncState is always null and whose CompletedSynchronously
        /// simply returns IsCompleted.
        /// </summary>
        class AsyncLoginResult : IAsyncResult
        {
            /// <summary>
            /// A manual-reset event stays signalled after Complete, so waiters that arrive late are
            /// released too.
            /// </summary>
            readonly ManualResetEvent _event = new ManualResetEvent(false);

            public object AsyncState { get { return null; } }

            public WaitHandle AsyncWaitHandle { get { return _event; } }

            public bool CompletedSynchronously { get { return IsCompleted; } }

            public bool IsCompleted { get; private set; }

            public void Complete() { IsCompleted = true; _event.Set(); }
        }
    }
}
