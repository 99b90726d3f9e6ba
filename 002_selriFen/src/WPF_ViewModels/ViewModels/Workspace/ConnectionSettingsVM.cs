/*
 * Edits the transfer limits for each direction and the SMB credentials. It loads them from the
 * injected SettingsService when opened and writes them back through SaveLimitsCommand. Each limit
 * is kept as a raw value with a base-2 "level" view for the UI. Each direction also has a disabled
 * flag, which is stored in the service as 0. SMB credentials are persisted only when one of their
 * setters ran since the last save. Inject must run before the view model opens, because
 * InitializeSettings reads the service immediately.
 */
using System;
using System.Windows.Input;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using selriFen.Infrastructure;
using selriFen.VIEW_MODEL.Parts;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using JalraNia.HighLevelLogic;
using JalraNia.FunctionalSubsystems;
using selriFen.WPF_VIEW.Items.Tree;
using WpfUtil.Interactiviti;
using RalvoRix;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions;
using Path = RalvoRix.Paths.IBardVisualRemotePath;
using WpfUtil.LongBindingCache;
using Unity;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    class ConnectionSettingsVM : BaseViewModel
    {
        private int _uploadLimit;
        private int _downloadLimit;
        private bool _uploadLimitDisabled = true;
        private bool _downloadLimitDisabled = true;
        private string _smbUser;
        private string _smbPassword;
        private bool _smbSettingsChanged;

        /// <summary>
        /// The level is the base-2 logarithm of the limit, truncated: a limit of 16 gives level 4
        /// and a limit of 100 gives level 6. Setting level 6 writes a limit of 64, so limits set
        /// through a level are always powers of two.
        /// </summary>
        public int UploadLimitLevel
        {
            get
            {
                return (int) Math.Log(UploadLimit, 2);
            }
            set
            {
                UploadLimit = (int) Math.Pow(2, value);
                OnPropertyChanged("UploadLimitLevel");
            }
        }

        public int DownloadLimitLevel
        {
            get
            {
                return (int)Math.Log(DownloadLimit, 2);
            }
            set
            {
                DownloadLimit = (int) Math.Pow(2, value);
                OnPropertyChanged("DownloadLimitLevel");
            }
        }

        public int UploadLimit
        {
            get
            {
                return _uploadLimit;
            }
            set { 
                _uploadLimit = value;
                OnPropertyChanged("UploadLimit");
                OnPropertyChanged("SetDefaultsEnabled");
            }
        }


        public int DownloadLimit
        {
            get
            {
                return _downloadLimit;
            }
            set
            {
                _downloadLimit = value;
                OnPropertyChanged("DownloadLimit");
                OnPropertyChanged("SetDefaultsEnabled");
            }
        }

        public bool IsUploadLimitDisabled
        {
            get
            {
                return _uploadLimitDisabled;
            }
            // The reset below runs on every assignment of true, even when the flag was already
            // true, so the limit returns to 16 (level 4) each time.
            set
            {
                if (_uploadLimitDisabled != value)
                {
                    _uploadLimitDisabled = value;
                    OnPropertyChanged("IsUploadLimitDisabled");
                    OnPropertyChanged("SetDefaultsEnabled");
                }
                if (_uploadLimitDisabled)
                {
                    UploadLimitLevel = 4;
                } 
            }
        }

        public bool IsDownloadLimitDisabled
        {
            get
            {
                return _downloadLimitDisabled;
            }
            set
            {
                if (_downloadLimitDisabled != value)
                {
                    _downloadLimitDisabled = value;
                    OnPropertyChanged("IsDownloadLimitDisabled");
                    OnPropertyChanged("SetDefaultsEnabled");
                }
                if (_downloadLimitDisabled)
                {
                    DownloadLimitLevel = 4;
                }
            }
        }

        /// <summary>
        /// Any assignment marks the credentials as changed, even with the same value, so the next
        /// save calls SaveSmbCredentials.
        /// </summary>
        public string SmbPassword { get {
            return _smbPassword;
        } set {
            _smbPassword = value;
            _smbSettingsChanged = true;
            OnPropertyChanged("SmbPassword");
        } }

        public string SmbUserName { get {
            return _smbUser;
        } set {
            _smbUser = value;
            _smbSettingsChanged = true;
            OnPropertyChanged("SmbUserName");
        } }

        protected override void OnOpen()
        {
            InitializeSettings();
        }

        private void SaveSettings()
        {
            // The credentials object is replaced on every save. SaveSmbCredentials is called only
            // when a setter ran since the last save, and the flag is then cleared.
            _settingsService.SmbCredentials = new OrdinaryCredentials(_smbUser, _smbPassword);
            if (_smbSettingsChanged)
            {
                _settingsService.SaveSmbCredentials();
                _smbSettingsChanged = false;
            }
            // A disabled direction is stored as 0, which InitializeSettings reads back as
            // disabled.
            _settingsService.UploadLimit = IsUploadLimitDisabled ? 0 : UploadLimit;
            _settingsService.DownloadLimit = IsDownloadLimitDisabled ? 0 : DownloadLimit;
        }

        private void SetDefaults()
        {
            // Setting each flag to true also resets its limit to 16 through level 4, which is all
            // the defaults amount to.
            IsUploadLimitDisabled = true;
            IsDownloadLimitDisabled = true;
        }

        private void InitializeSettings()
        {
            // A stored limit of 0 means disabled, and stored limits from 1 to 15 are raised to 16
            // and saved at once. Example: a stored upload of 5 gives UploadLimit 16 with upload
            // enabled, and SaveSettings writes 16 back, so the re-read below sees 16.
            bool save = false;
            UploadLimit = _settingsService.UploadLimit;
            DownloadLimit = _settingsService.DownloadLimit;
            if (_settingsService.UploadLimit > 0 && _settingsService.UploadLimit < 16)
            {
                UploadLimit = 16;
                save = true;
            }
            if (_settingsService.DownloadLimit > 0 && _settingsService.DownloadLimit < 16)
            {
                DownloadLimit = 16;
                save = true;
            }
            // These read the service values, which the clamping above has not changed yet, so a
            // stored 5 still counts as enabled.
            IsUploadLimitDisabled = _settingsService.UploadLimit == 0;
            IsDownloadLimitDisabled = _settingsService.DownloadLimit == 0;
            if (save)
            {
                // SaveSettings also writes SmbCredentials from the fields, which at this point
                // have not yet been filled by LoadSmbCredentials below.
                SaveLimitsCommand.Execute(null);
            }
            // Re-read after the possible save. A disabled direction shows 16, so a value is
            // already in place when it is re-enabled.
            UploadLimit = _settingsService.UploadLimit == 0 ? 16 : _settingsService.UploadLimit;
            DownloadLimit = _settingsService.DownloadLimit == 0 ? 16 : _settingsService.DownloadLimit;
            _settingsService.LoadSmbCredentials();
            if (_settingsService.SmbCredentials != null)
            {
                // Assigned to the fields rather than the properties, so loading neither marks the
                // credentials as changed nor raises change notifications.
                _smbUser = (string) _settingsService.SmbCredentials.User;
                _smbPassword = (string) _settingsService.SmbCredentials.Password;
            }
        }

        ICommand _saveAccountSettingsCommand;
        public ICommand SaveLimitsCommand
        {
            get
            {
                return LazyInit(ref _saveAccountSettingsCommand, () => new RelayCommand(param => SaveSettings()));
            }
        }

        ICommand _saveHistorySettingsCommand;
        public ICommand SetDefaultsCommand
        {
            get {
                return LazyInit(ref _saveHistorySettingsCommand, () => new RelayCommand(param => SetDefaults()));
            }
        }

        /// <summary>
        /// The reset command is enabled while at least one direction has a limit in force.
        /// </summary>
        public bool SetDefaultsEnabled
        {
            get { return !IsUploadLimitDisabled || !IsDownloadLimitDisabled; }
        }

        SettingsService _settingsService;
        /// <summary>
        /// Unity calls this injection method when it builds the view model; _settingsService stays
        /// null until then.
        /// </summary>
        [InjectionMethod]
        public void Inject(SettingsService settingsService)
        {
            _settingsService = settingsService;
        }

    }
}
