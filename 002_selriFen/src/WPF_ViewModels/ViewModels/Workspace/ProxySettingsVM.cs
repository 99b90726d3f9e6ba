/*
 * Edits proxy settings for an IServiceAdministrator on a working copy. LoadProperties copies the
 * administrator's ProxyProperties into a new object that the bound properties read and write, so
 * edits stay local until SaveProperties builds another object and assigns it back. Each setter
 * raises its change notification and then enables or disables OK and Save from Validate(). The
 * port rule for that validation is registered in InitValidation. OnOpen reloads the copy, so edits
 * left behind by Cancel are dropped on the next open, while Restore reloads and refreshes every
 * binding and OK saves and closes.
 */
using WpfUtil.Interactiviti;
using Unity;
using ServiceClientCommon;
using Language;
using selriFen.WPF_Model.Services;
using selriFen.Infrastructure;
using System.Windows;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    class ProxySettingsVM : TabViewModel
    {


        /// <summary>
        /// Save and OK share one enabled state; Cancel and Restore are left as they are.
        /// </summary>
        protected void SetSaveCommandAvailbility(bool availbility)
        {
            OKCommand.CanExecuteProp = SaveSettingsCommand.CanExecuteProp = availbility;

        }

        /// <summary>
        /// Cancel and Restore are disabled here too; OnOpen turns them back on.
        /// </summary>
        protected void DisableAllCommands()
        {


            OKCommand.CanExecuteProp =
            CancelCommand.CanExecuteProp =
            SaveSettingsCommand.CanExecuteProp =
            RestoreSettingsCommand.CanExecuteProp =  false;
        }

        protected override void InitValidation()
        {
            


            // Checks the numeric port behind the text ProxyPort. Text that does not parse is
            // stored as 0, so "abc" fails here just as "70000" does, while 1 and 65535 pass.
            AddValidationRule("ProxyPort", () =>
            {
                if (ProxyPort_ <= 0 || ProxyPort_ > 65535)
                {
                    return Resource.ProxyPortIsInvalid;
                }

                return null;

            });
                    

          
        }


        /// <summary>
        /// Backing fields that the command getters fill through LazyInit.
        /// </summary>
        private DelegateCommand<object> _saveSettingsCommand;
        private DelegateCommand<object> _restoreSettingsCommand;
        private DelegateCommand<object> _oKCommand;
        private DelegateCommand<object> _cancelCommand;

        /// <summary>
        /// Unity injection method. LoadProperties and SaveProperties read _serviceAdministrator and
        /// IsLoggedIn reads _loginService, so they must run after this call.
        /// </summary>
        [InjectionMethod]
        public void Inject(IServiceAdministrator serviceAdministrator, LoginService loginService)
        {
            this._serviceAdministrator = serviceAdministrator;
            this._loginService = loginService;
        }

        /// <summary>
        /// Loading comes before disabling, so OK and Save start off disabled until a field is
        /// edited and validation runs. Cancel and Restore are enabled again at once.
        /// </summary>
        protected override void OnOpen()
        {
            LoadProperties();
            DisableAllCommands();
            CancelCommand.CanExecuteProp = RestoreSettingsCommand.CanExecuteProp = true;
            ErrorVisibility = true;
        }


        private void LoadProperties()
        {
            var sourceProperty = this._serviceAdministrator.ProxyProperties;

            // A fresh object is filled field by field, so edits made through the bound properties
            // touch only this copy until SaveProperties runs.
            var newProperty = new MiddleLayerSubsystems.Proxy.ProxyProperties()
            {
                IsProxed = sourceProperty.IsProxed,
                ProxyHost = sourceProperty.ProxyHost,
                ProxyPort = sourceProperty.ProxyPort,
                IsAuthenticationRequired = sourceProperty.IsAuthenticationRequired,
                PasswordAuth = sourceProperty.PasswordAuth,
                UserAuth = sourceProperty.UserAuth
            };

            this._proxyProperties = newProperty;
        }

        private void SaveProperties()
        {
            // Builds a new object from the edited values and applies fallbacks before handing it
            // to the administrator; the working copy itself is not assigned.
            var newProperty = new MiddleLayerSubsystems.Proxy.ProxyProperties();

            newProperty.IsProxed = this.IsProxed;
            // Proxying is switched off when no host is given, whatever IsProxed says.
            if (string.IsNullOrEmpty(this.ProxyHost))
            {
                newProperty.IsProxed = false;
            }
            newProperty.ProxyHost = this.ProxyHost;

            // An empty or unparseable port is held as 0 and saved as 1080. For example, with
            // IsProxed false, Save stays enabled despite port text "abc", and 1080 is written.
            int proxyPort = 1080;
            if (this.ProxyPort_ != 0)
            {
                proxyPort = this.ProxyPort_;
            }

            newProperty.ProxyPort = proxyPort;
            newProperty.IsAuthenticationRequired = this.IsAuthenticationRequired;
            newProperty.UserAuth = this.UserAuth;
            // Authentication is switched off when no user name is given; the password is still
            // copied unchanged.
            if (string.IsNullOrEmpty(newProperty.UserAuth))
            {
                newProperty.IsAuthenticationRequired = false;
            }
            newProperty.PasswordAuth = this.PasswordAuth;


            _serviceAdministrator.ProxyProperties = newProperty;
        }

        






        public DelegateCommand<object> SaveSettingsCommand
        {
            get
            {
                return this.LazyInit<DelegateCommand<object>>(ref this._saveSettingsCommand, () =>
                {
                    return   new DelegateCommand<object>((param) =>
                    {
                        this.SaveProperties();
                    });
                });
            }
        }



        public DelegateCommand<object> RestoreSettingsCommand
        {
            get
            {
                return this.LazyInit<DelegateCommand<object>>(ref this._restoreSettingsCommand, () =>
                {

                    return new DelegateCommand<object>((param) =>
                    {
                        this.LoadProperties();
                        // LoadProperties swaps the working copy without raising any notification,
                        // so every binding is refreshed here; the enabled state of OK and Save is
                        // not changed.
                        RaisePropertyChangeForEach();


                    });
                });
            }
        }


        public DelegateCommand<object> OKCommand
        {
            get
            {
                return this.LazyInit<DelegateCommand<object>>(ref this._oKCommand, () =>
                {
                    return new DelegateCommand<object>((param) =>
                    {
                        this.SaveProperties();
                        // Unlike Cancel, this stores the edits before the window closes.
                        CloseMainWindowVM();


                    });
                });
            }
        }

         

        public DelegateCommand<object> CancelCommand
        {
            get
            {
                return this.LazyInit<DelegateCommand<object>>(ref this._cancelCommand, () =>
                {
                    return new DelegateCommand<object>((param) =>
                    {
                        // Closes without saving; the edited copy is replaced when OnOpen next
                        // calls LoadProperties.
                        CloseMainWindowVM();
                    });
                });
            }
        }

        public string ProxyHost
        {
            get
            {
                return _proxyProperties.ProxyHost;
            }

            set
            {
                this._proxyProperties.ProxyHost = value;
                OnPropertyChanged("ProxyHost");
                SetSaveCommandAvailbility((Validate()));
            }
        }
        public string ProxyPort
        {
            get
            {
                return _proxyProperties.ProxyPort.ToString();
            }
                

            // Non-numeric text such as "80a" is stored as 0 rather than rejected, and the port
            // rule then flags it. The notification and the Validate call run in either case.
            set
            {
                int testInt;
                var res = int.TryParse(value, out testInt);
                if (res)
                {
                    _proxyProperties.ProxyPort = int.Parse(value);
                    
                }
                else
                {
                    _proxyProperties.ProxyPort = 0;
                }

                OnPropertyChanged("ProxyPort");
                SetSaveCommandAvailbility((Validate()));
            }
        }

        /// <summary>
        /// Numeric form of the port, read by the validation rule and by SaveProperties.
        /// </summary>
        public int ProxyPort_
        {
            get
            {
                return _proxyProperties.ProxyPort;
            }
        }


        public bool IsProxed
        {
            get
            {
                return _proxyProperties.IsProxed;
            }

            set
            {
                this._proxyProperties.IsProxed = value;
                OnPropertyChanged("IsProxed");
                // While proxying is off, Save is enabled without validation; turning it on
                // validates again.
                SetSaveCommandAvailbility(IsProxed ? (Validate()) : true);
            }
        }


        public bool IsAuthenticationRequired
        {
            get
            {
                return _proxyProperties.IsAuthenticationRequired;
            }

            set
            {
                this._proxyProperties.IsAuthenticationRequired = value;
                OnPropertyChanged("IsAuthenticationRequired");
                SetSaveCommandAvailbility((Validate()));
            }
        }


        public string UserAuth
        {
            get
            {
                return _proxyProperties.UserAuth;
            }

            set
            {
                this._proxyProperties.UserAuth = value;
                OnPropertyChanged("UserAuth");
                SetSaveCommandAvailbility((Validate()));
            }
        }



        public string PasswordAuth
        {
            get
            {
                return _proxyProperties.PasswordAuth;
            }

            set
            {
                this._proxyProperties.PasswordAuth = value;
                OnPropertyChanged("PasswordAuth");
                SetSaveCommandAvailbility((Validate()));
            }
        }



        /// <summary>
        /// True only when LoginService reports LoginState.Logged; this class raises no change
        /// notification for it.
        /// </summary>
        public bool IsLoggedIn
        {
            get
            {
                return this._loginService.LoginState == LoginState.Logged;
            }
        }



        private IServiceAdministrator _serviceAdministrator;
        /// <summary>
        /// Working copy that every bound property reads and writes; LoadProperties replaces it on
        /// open and on Restore.
        /// </summary>
        private JalraNia.Proxy.IProxyProperties _proxyProperties;
        private WPF_Model.Services.LoginService _loginService;
    }
}
