using System;
using System.Windows.Input;
using IBardCore;
using selriFen.WPF_Model.Objects;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists;
using selriFen.WPF_VIEW.Helpers;
using Unity;
using Utils.Helpers;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// The login window: the saved profiles of this Windows user, or a login and password typed
    /// in; logs on through LoginService (on a background thread) and closes once logged on. A
    /// failed log-on is shown and the window stays. Logout signs the client out.
    /// </summary>
    public class LoginVM : WindowViewModel
    {
        private LoginService _loginService;
        private IB24CredentialsCollection _profiles;
        private IB24CredentialsVM _selectedProfile;
        private string _login;
        private string _password;
        private bool _setDefault;
        private bool _isBusy;
        private ICommand _logOnCommand;

        public IB24CredentialsCollection Profiles
        {
            get { return _profiles; }
            private set
            {
                _profiles = value;
                OnPropertyChanged("Profiles");
            }
        }

        public IB24CredentialsVM SelectedProfile
        {
            get { return _selectedProfile; }
            set
            {
                _selectedProfile = value;
                if (value != null)
                {
                    _login = value.Login;
                    OnPropertyChanged("Login");
                }
                OnPropertyChanged("SelectedProfile");
            }
        }

        public string Login
        {
            get { return _login; }
            set
            {
                _login = value;
                OnPropertyChanged("Login");
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Makes the profile the default one (logged on automatically next time).
        /// </summary>
        public bool SetDefault
        {
            get { return _setDefault; }
            set
            {
                _setDefault = value;
                OnPropertyChanged("SetDefault");
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public ICommand LogOnCommand
        {
            get
            {
                return LazyInit(ref _logOnCommand, () => new RelayCommand(param => LogIn(null),
                                                                          param => !IsBusy && (SelectedProfile != null || !string.IsNullOrEmpty(Login))));
            }
        }

        protected override void OnOpen()
        {
            Profiles = _loginService.GetProfiles();
        }

        /// <summary>
        /// Logs on with the selected profile, or with the login and password typed in;
        /// sidToLogout names the computer whose session the service ends first (or null).
        /// </summary>
        public void LogIn(string sidToLogout)
        {
            IB24Credentials credentials = SelectedProfile != null
                                              ? SelectedProfile.Credentials
                                              : new IB24Credentials(Login, Password, WindowsPrincipalHelper.UserSid, new object());
            IsBusy = true;
            _loginService.BeginLogOnAndStartService(credentials, SetDefault, sidToLogout);
        }

        public void Logout()
        {
            _loginService.LogoutAsync();
        }

        private void LoginService_LogingSuccessful(object sender, LogingEndedEventArgs e)
        {
            if (e.SetDefault)
            {
                _loginService.SetAsDefaultProfile(WindowsPrincipalHelper.UserSid);
            }
            DispatcherExt.Invoke(() =>
            {
                IsBusy = false;
                Password = null;
                Close();
            });
        }

        private void LoginService_LogingFailed(object sender, LoginFailedEventArgs e)
        {
            DispatcherExt.Invoke(() =>
            {
                IsBusy = false;
                MessageBoxHelper.ShowError(e.ExceptionRaised);
            });
        }

        private void LoginService_ProfileRemoved(object sender, EventArgs e)
        {
            DispatcherExt.Invoke(() => Profiles = _loginService.GetProfiles());
        }

        [InjectionMethod]
        public void Inject(LoginService loginService)
        {
            _loginService = loginService;
            _loginService.LogingSuccessful += LoginService_LogingSuccessful;
            _loginService.LogingFailed += LoginService_LogingFailed;
            _loginService.ProfileRemoved += LoginService_ProfileRemoved;
        }
    }
}
