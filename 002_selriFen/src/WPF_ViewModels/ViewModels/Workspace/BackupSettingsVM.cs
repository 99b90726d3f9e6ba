/*
 * Edits backup settings: the default backup folder and two VSS flags, read from SettingsService
 * when the view opens and written back by two separate save commands. The indexer checks the
 * folder: it first tests the path format, then opens a file system handle to reject synchronized
 * or read-only folders, and records the result in ErrorCollection. That recorded error decides
 * whether the backup save command is enabled, while the VSS flags drive the VSS save command
 * through the "VSS" validation group. Inject must run before OnOpen, since loading and saving use
 * the injected settings service.
 */
using System;
using System.Windows.Input;
using RalvoRix.Paths;
using JalraNia.HighLevelLogic.GUI;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using selriFen.VIEW_MODEL.Windows;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using selriFen.Infrastructure;
using WpfUtil.Interactiviti;
using System.Windows;
using Language;
using ServiceClientCommon;
using Unity;
namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    class BackupSettingsVM : BaseViewModel
    {
        #region Private fields

        private string _defaultBackupFolder;

        #region VSS

        private bool _isVssEnabled;

        private bool _forceVSSDefault;

        #endregion

        #endregion

        #region Commands

        #region SaveBackupSettingsCommand

        /// <summary>
        /// Created on first access of SaveBackupSettingsCommand through LazyInit, so it may still
        /// be null when the enabled flag changes.
        /// </summary>
        private DelegateCommand<Object> _saveBackupSettingsCommand;

        private Boolean _isSaveBackupSettingsCommandEnabled;

        #endregion

        #endregion

        #region Commands
       
        #region SaveVSSSettingsCommand

        private DelegateCommand<Object> _saveVSSSettingsCommand;
        #endregion

        #endregion
        #region IoC

        private SettingsService _settingsService;
        public IServiceFacade _serviceFacade;
   
        [InjectionMethod]
        public void Inject(SettingsService settingsService,IServiceFacade serviceFacade)
        {
            _settingsService = settingsService;
            _serviceFacade = serviceFacade;
        }

        #endregion

        #region Public Properties

        public String DefaultBackupFolder
        {
            get { return _defaultBackupFolder; }
            set
            {
                // Only a real change notifies and revalidates. The save command is then enabled
                // exactly when validation left no error for this column.
                if (_defaultBackupFolder != value)
                {
                    _defaultBackupFolder = value;
                    OnPropertyChanged("DefaultBackupFolder");
                    Validate();

                    IsSaveBackupSettingsCommandEnabled = String.IsNullOrEmpty(ErrorCollection["DefaultBackupFolder"]);
                }
            }
        }

        #region VSS

        public bool IsVSSEnabled
        {
            get { return _isVssEnabled; }
            set
            {
                _isVssEnabled = value;
                // Writes through the field, so the command must already exist; LoadSettings
                // creates it via the property during OnOpen.
                _saveVSSSettingsCommand.CanExecuteProp = Validate("VSS");
                OnPropertyChanged("IsVSSEnabled");
            }
        }

        public bool ForceVSSDefault
        {
            get { return _forceVSSDefault; }
            set
            {
                _forceVSSDefault = value;
                // Unlike IsVSSEnabled, this runs the parameterless Validate rather than the "VSS"
                // group.
                SaveVSSSettingsCommand.CanExecuteProp = Validate();
            }
        }

        #endregion

        #endregion

        #region Private/Protected Methods

        protected override void OnOpen()
        {
            LoadSettings();
            // Set after loading, so errors become visible only once the stored values are in
            // place.
            ErrorVisibility = true;
        }

        private void SaveBackupSettings()
        {
            _settingsService.DefaultBackupFolder = DefaultBackupFolder;
            // Stays disabled until the folder changes again and passes validation.
            IsSaveBackupSettingsCommandEnabled = false;
        }

        private void SaveVSSSettings()
        {
            _settingsService.ForceVSSDefault = _forceVSSDefault;
            _settingsService.IsVSSEnabled = _isVssEnabled;

            SaveVSSSettingsCommand.CanExecuteProp = false;

        }

        private void LoadSettings()
        {   
            try
            {
                // If FormatUri throws, the raw stored string is used. The field is written
                // directly, so loading neither validates nor raises notifications.
                _defaultBackupFolder = PathHelper.FormatUri(_settingsService.DefaultBackupFolder);
                

            }
            catch(Exception)
            {
                _defaultBackupFolder = _settingsService.DefaultBackupFolder;
            }

            _isVssEnabled = _settingsService.IsVSSEnabled;
            _forceVSSDefault = _settingsService.ForceVSSDefault;
            // Nothing differs from storage right after loading, so both save commands start
            // disabled. Going through SaveVSSSettingsCommand also creates that command.
            IsSaveBackupSettingsCommandEnabled = false;
            SaveVSSSettingsCommand.CanExecuteProp = false;
        }

        #endregion

        #region Commands

        #region SaveBackupSettingsCommand

        public ICommand SaveBackupSettingsCommand
        {
            get
            {
                // The can-execute predicate reads the flag, whose setter raises CanExecuteChanged
                // so bound controls query it again.
                return LazyInit(ref _saveBackupSettingsCommand, () => new DelegateCommand<Object>(
                    (param) => { SaveBackupSettings(); },
                    (param) => { return IsSaveBackupSettingsCommandEnabled; }
                ));
            }
        }
        #endregion

        public bool IsSaveBackupSettingsCommandEnabled
        {
            get
            {
                return _isSaveBackupSettingsCommandEnabled;
            }

            set
            {
                _isSaveBackupSettingsCommandEnabled = value;
                if (_saveBackupSettingsCommand != null)
                {
                    _saveBackupSettingsCommand.RaiseCanExecuteChanged();
                }
            }
        }


        #region SelectFolder Command

            public ICommand SelectFolderCommand
        {
            get
            {
                return new RelayCommand(
                    delegate(object	param)
                    {

                        // The dialog starts at the current folder. Only an Ok result is applied,
                        // and it goes through the property setter so the new path is validated.
                        RemoteContentWindowVM selectFolderVM = VMContainer.Resolve<RemoteContentWindowVM>();
                        selectFolderVM.RemoteAction = RemoteContentAction.FolderSelectionOnly;
                        selectFolderVM.InitSelectedPath = DefaultBackupFolder;
                        selectFolderVM.OpenDialog();
                        if (selectFolderVM.DialogResult == OkCancelDialogResult.Ok)
                        {
                            String selectedFolder = selectFolderVM.SelectedPath;
                            DefaultBackupFolder = selectedFolder;
                        }
                    }
                );
            } 

            #endregion
        }

        #endregion

        #region Commands

        #region SaveVSSSettingsCommand

        public DelegateCommand<Object> SaveVSSSettingsCommand
        {
            get
            {
                // Built with only an execute delegate. Its enabled state is driven through
                // CanExecuteProp by the setters, LoadSettings and SaveVSSSettings.
                return LazyInit(ref _saveVSSSettingsCommand, () => new DelegateCommand<Object>(
                    (param) => { SaveVSSSettings();}
                ));
            }
        }

        #endregion

        #endregion

        #region Validation


        public override string this[string columnName]
        {
            get
            {
                // Only DefaultBackupFolder is checked. Any other column name yields an empty
                // string, though OnValidated still runs.
                string error = "";

                switch (columnName)
                {
                    case "DefaultBackupFolder":
                        {
                            string message =null;
                        // A non-blank path that fails the remote path format check is rejected at
                        // once. Null, blank or well-formed input goes on to the handle check,
                        // where any exception yields the same path error message.
                        if (DefaultBackupFolder != null && DefaultBackupFolder.Trim().Length != 0 && !IBardVisualRemotePath.IsRemotePathValid(DefaultBackupFolder))
                        {
                            message = Properties.Resources.OBCKP_IBardPathErrorMessage;
                        }
                        else
                        {
                            try
                            {
                                // The facade is resolved from ModelContainer on each validation,
                                // and the handle is disposed as soon as the element has been
                                // checked.
                                using (
                                    IFileSystemHandle handle =
                                        ModelContainer.Resolve<IServiceFacade>().UserQueriesFacade.
                                            ObtainFileSystemHandle(IBardVisualRemotePath.Wrap(DefaultBackupFolder)))
                                {
                                    IFileSystemElement element = handle.GetElement();
                                    // A synchronized folder, or one without write privilege, gets
                                    // a separate not-acceptable message.
                                    if (element.IsSynchronized || !element.HasWritePrivilege)
                                    {
                                        message = Resource.NotAcceptablePath;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                message = Properties.Resources.OBCKP_IBardPathErrorMessage;
                            }

                        }
                        // The error collection mirrors the latest result: an empty message removes
                        // any earlier error for the column.
                        if (string.IsNullOrEmpty(message))
                        {
                            ErrorCollection.RemoveError(columnName);
                        }
                        else
                        {
                            error = message;
                            ErrorCollection.AddError(columnName, error);
                        }
                        break;
                        }
                    default:
                        break;
                }

                OnValidated(null);
                return error;
            }
        }

        protected override void InitValidation()
        {
            // Registers the group that IsVSSEnabled validates by name.
            AddValidationGroup("VSS");
        }

        #endregion
    }
}
