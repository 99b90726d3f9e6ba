/*
 * Edits the settings held by SettingsService and tracks unsaved changes. Each bound setter turns
 * on SaveCommandVM.CanExecute, so the save command doubles as a dirty flag. OnFirstOpen creates
 * that command, and setters and LoadSettings need it to exist. LoadSettings fills the fields on
 * each open, reading ComputerName and AllowRemoteLogout on a thread-pool thread. SaveSettings
 * writes the fields back, gating the computer name on the "Others" validation group. The
 * auto-download flag is read from and written to the updater service alongside them.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using selriFen.MODEL.Standard;

using selriFen.WPF_VIEW;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using RalvoRix.Paths;
using JalraNia.HighLevelLogic.GUI;
using WpfUtil.Helpers;

using Unity;
using Utils;
using JalraNia.RemoteCommunication.Exceptions;
using ServiceClientCommon;
using WpfUtil.Interactiviti;
using Ookii.Dialogs.Wpf;
using System.Windows.Forms;
using Language;
using selriFen.WPF_ViewModels.ViewModels.Workspace.ModalWindows;
using selriFen.VIEW_MODEL;

using selriFen.MODEL.Helpers;
using selriFen.Properties;
namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    class SettingsVM : BaseViewModel
    {
        #region Fields
        bool _allowRemoteLogout;
        bool _isDefaultAccount;
        bool _isAutostartEnabled;
        bool _isDefaultGuiAccount;
        bool _autoStartBackups;
        bool _autoDownloadRecentVersion;

        #endregion

        #region Bindings

        /// <summary>
        /// The setters for AutoStartBackups, IsDefaultAccount, IsDefaultGuiAccount,
        /// IsAutostartEnabled and AutoDownloadRecentVersion store the value and enable saving but
        /// raise no property-changed notification, unlike AllowRemoteLogout, ComputerName and
        /// TempFolder.
        /// </summary>
        public bool AutoStartBackups
        {
            get { return _autoStartBackups; }
            set { _autoStartBackups = value; SaveCommandVM.CanExecute = true; }
        }

        public bool IsDefaultAccount
        {
            get { return _isDefaultAccount; }
            set { _isDefaultAccount = value; SaveCommandVM.CanExecute = true; }
        }


        public bool IsDefaultGuiAccount
        {
            get { return _isDefaultGuiAccount; }
            set { _isDefaultGuiAccount = value; SaveCommandVM.CanExecute = true; }
        }

        public bool IsAutostartEnabled
        {
            get { return _isAutostartEnabled; }
            set { _isAutostartEnabled = value; SaveCommandVM.CanExecute = true; }
        }

        public bool AutoDownloadRecentVersion
        {
            get { return _autoDownloadRecentVersion; }
            set { _autoDownloadRecentVersion = value; SaveCommandVM.CanExecute = true; }
        }

        BackgroundCommandVM _saveCommand;

        public bool AllowRemoteLogout
        {
            get { return _allowRemoteLogout; }
            set { _allowRemoteLogout = value; SaveCommandVM.CanExecute = true; OnPropertyChanged("AllowRemoteLogout"); }
        }

        string _computerName;
        public string ComputerName
        {
            get { return _computerName; }
            set { _computerName = value; SaveCommandVM.CanExecute = true; OnPropertyChanged("ComputerName"); }
        }

        string _tempFolder;
        public string TempFolder
        {
            get { return _tempFolder; }
            set { _tempFolder = value; SaveCommandVM.CanExecute = true; OnPropertyChanged("TempFolder"); }
        }

        #endregion

        #region Commands

        public ICommand SetComputerNameToDefaultCommand
        {
            get
            {
                // A new command is built on each read. The machine name goes through the setter,
                // so it enables saving and raises the change.
                return new RelayCommand((param) =>
                {
                    ComputerName = Environment.MachineName;
                });
            }
        }

        public BackgroundCommandVM SaveCommandVM
        {
            get { return _saveCommand; }
        }

        private DelegateCommand<object> _selectTempFolderCommand;

        public DelegateCommand<object> SelectTempFolderCommand
        {
            get
            {
                // Created once and cached. TempFolder changes only when the dialog returns true; a
                // cancelled dialog leaves it alone.
                return _selectTempFolderCommand ?? (_selectTempFolderCommand = new DelegateCommand<object>(param =>
                {
                    var dlg = new VistaFolderBrowserDialog();
                    dlg.Description = Resource.SelectTempFolderLocation;
                    var result = dlg.ShowDialog();
                    if (result.HasValue && result.Value)
                    {
                        var folder = dlg.SelectedPath;
                        TempFolder = folder; 

                    }
                }));
            }
        }

        #endregion

        #region Methods

        public ServiceClientCommon.IServiceFacade _serviceFacade;

        SettingsService _settingsService;

        ServiceClientCommon.IServiceAdministrator _serviceAdministrator;



        public ICommand DramaCommand
        {
            get
            {
                return new RelayCommand(x => AppStarter.ShowSQLRecovery());
            }
        }

        /// <summary>
        /// Returns Hidden unconditionally, so whatever is bound to it stays hidden.
        /// </summary>
        public Visibility DramaVisibility
        {
            get
            {
                return Visibility.Hidden;
            }
        }

        protected override void OnOpen()
        {
            LoadSettings();

            AutoDownloadRecentVersion = _serviceAdministrator.AutoUpdaterService.AutoDownloadNewVersion;


        }

        protected override void OnFirstOpen()
        {
            base.OnFirstOpen();
            // Creating the command here is what makes SaveCommandVM non-null. The wrapped action
            // saves the settings, then copies the auto-download flag to the updater service.
            _saveCommand = new BackgroundCommandVM(new DelegateCommand<object>((_) =>
                {
                    SaveSettings();
                    _serviceAdministrator.AutoUpdaterService.AutoDownloadNewVersion =
                        AutoDownloadRecentVersion;
                }));

        }

        private void SaveSettings()
        {

            // TempPath is written first, outside the try and before validation. The "Others" group
            // also holds the TempFolder rule, so a folder that does not exist fails the group and
            // holds back the computer name, although the path itself was already stored.
            _settingsService.TempPath = TempFolder;
            try
            {
                // The name goes only when its group ("Others") is valid; the box shows its error.
                if (Validate("Others"))
                    _settingsService.ComputerName = ComputerName;
                // An exception from either write is shown and logged. If the ComputerName write
                // throws, AllowRemoteLogout is skipped, but the four flags below are still saved.
                _settingsService.AllowRemoteLogout = AllowRemoteLogout;
            }
            catch (Exception e)
            {
                ModelContainer.Resolve<IGuiProvider>().ShowErrorMessage(e);
                global::Utils.Logger.WriteException(e);
            }


            _settingsService.IsDefaultProfile = IsDefaultAccount;
            _settingsService.IsAutostartEnabled = IsAutostartEnabled;
            _settingsService.IsDefaultGuiProfile = IsDefaultGuiAccount;
            _settingsService.AutoStartBackups = AutoStartBackups;

            // Marks the form as saved until another setter runs.
            SaveCommandVM.CanExecute = false;
        }

        private void LoadSettings()
        {
            // These setters enable saving as a side effect. The flag is cleared midway, the
            // AutoStartBackups and TempFolder assignments after it enable it again, and the
            // worker's final reset clears it.
            IsDefaultGuiAccount = _settingsService.IsDefaultGuiProfile;
            IsDefaultAccount = _settingsService.IsDefaultProfile;
            IsAutostartEnabled = _settingsService.IsAutostartEnabled;
            SaveCommandVM.CanExecute = false;


            AutoStartBackups = _settingsService.AutoStartBackups;

            TempFolder = _settingsService.TempPath;

            // ComputerName and AllowRemoteLogout are read off the calling thread. Only
            // RemoteException is caught and shown. The reset after the try runs after a successful
            // read or a RemoteException, because the setters have just enabled saving.
            ThreadPool.QueueUserWorkItem((_) =>
            {
                try
                {
                    ComputerName = _settingsService.ComputerName;
                    AllowRemoteLogout = _settingsService.AllowRemoteLogout;

                }
                catch (RemoteException e)
                {
                    MessageBoxHelper.ShowAndLogError(e);
                }
                SaveCommandVM.CanExecute = false;
            });

        }

        #endregion

        #region Injected dependencies

        [InjectionMethod]
        public void Inject(SettingsService settingsService, RemoteActionsService remoteActionsService, ServiceClientCommon.IServiceFacade serviceFacade, ServiceClientCommon.IServiceAdministrator serviceAdministrator)
        {
            _settingsService = settingsService;
            _serviceFacade = serviceFacade;
            _serviceAdministrator = serviceAdministrator;
        }

        #endregion

        #region Validation

        protected override void InitValidation()
        {
            // A null ComputerName passes, which covers the time before the worker in LoadSettings
            // has filled it. An empty name, or one that
            // IBardVisualRemotePath.IsRemotePathPartValid rejects, returns InvalidComputerName.
            AddValidationRule("Others", "ComputerName", () =>
            {
                if (ComputerName != null)
                {
                    var correct = !String.IsNullOrEmpty(ComputerName) && IBardVisualRemotePath.IsRemotePathPartValid(ComputerName);

                    if (correct)
                        return null;

                    return Resource.InvalidComputerName;

                }
                return null;
            });

            AddValidationRule("Others", "TempFolder", (first) =>
            {
                // A null TempFolder counts as empty; an empty or whitespace path is accepted,
                // otherwise the folder must exist.
                var path = (TempFolder ?? String.Empty).Trim();
                // Only the trimmed copy is tested, while TempFolder keeps its spaces and is saved
                // as typed. For example, " C:\Temp " passes if C:\Temp exists.
                var correct = Directory.Exists(path) || String.IsNullOrEmpty(path);
                if (!correct)
                    return Resource.FolderPathIsInvalid;
                return null;
            });

            AddValidationGroup("Running");

        }



        #endregion


    }
}
