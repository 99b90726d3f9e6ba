/*
 * Drives the database backup wizard. On each open it builds fresh step view models, unless told to
 * skip that once, and shows them as pages of the base WizardVM. On OK it gathers the chosen
 * server, credentials, databases and schedule settings into one request to add backup tasks. That
 * work runs on a BackgroundWorker while the window closes at once, and BackupTaskCreated is raised
 * from that worker thread once the tasks are added. OK availability also waits on the schedule
 * step while it reports that schedule data is being saved.
 */
using selriFen.Infrastructure;
using selriFen.VIEW_MODEL.Items.TaskScheduler;
using selriFen.WPF_Model;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.DBBackupVMs;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using JalraNia.TaskScheduler;
using ServiceClientCommon;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Input;
using Unity;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs
{
    public class DBBackupWizardVM : WizardVM
    {
        #region Fields
        private DBBackupVMsContainer vmsContainer;

        private SettingsService _settingsService;
        #endregion

        #region ctor

        private IServiceFacade _serviceFacade;
        
        private ISQLServerBackupFeature _backupFeature;
        
        #endregion

        public override ICommand OkPressed
        {
            get
            {
                // Replaces the base command, which only shows the last page's errors, with one
                // that submits the backup tasks.
                return this.LazyInit(ref _OKPressed, () => new RelayCommand(
                    param =>
                    {
                        var bgw = new BackgroundWorker();
                        bgw.DoWork += new DoWorkEventHandler(
                            (obj, bgev) =>
                            {
                                // An exception is only logged. The window is already closed by
                                // then, and BackupTaskCreated is not raised after a failure.
                                try
                                {
                                    HandleNewBackupTaskCreated();
                                    InvokeBackupTaskCreated();
                                }
                                catch (Exception ex)
                                {
                                    global::Utils.Logger.WriteException(ex);
                                }
                            }
                        );
                        bgw.RunWorkerAsync();
                        // Runs right after the worker starts, so closing does not wait for the
                        // tasks to be added.
                        Close();
                        return;
                    }));
            }
        }

        private void HandleNewBackupTaskCreated()
        {
            string selectedServer = VmsContainer.ConnectionVM.SelectedServer;
            AuthenticationType authenticationType = VmsContainer.ConnectionVM.AuthenticationType;
            string login = VmsContainer.ConnectionVM.Login;
            string password = VmsContainer.ConnectionVM.Password;
            IBardVisualRemotePath iBardPath = IBardVisualRemotePath.Wrap(VmsContainer.ConnectionVM.IBardPath);
            // Copies the selected databases into a new list before their names are read.
            var databases = new List<DatabaseEntry>(VmsContainer.DatabasesVm.SelectedDB);
            ScheduleDescriptorVM scheduleDescriptor = VmsContainer.ScheduleVm.SelectedScheduleDescriptor;
            var dbNumber = VmsContainer.ScheduleVm.MaximumDBBackups;
            var diffDbNumber = VmsContainer.ScheduleVm.MaximumDifferentialDBBcakups;
            var compression = VmsContainer.ScheduleVm.Compression;
            // Only the Enigma type turns encryption on; any other EncryptionType value sends
            // false.
            var encryption = VmsContainer.ScheduleVm.EncryptionType == EncryptionType.Enigma;

            var dbNames = new List<string>();
            foreach (var db in databases)
            {
                dbNames.Add(db.DatabaseName);
            }

            // Sends one call for all database names with one shared parameter set.
            // scheduleDescriptor must not be null here, because its ProfileId is read.
            _serviceFacade.TaskManagementFacade.AddDatabasesBackupTasks(dbNames,
                new NewDBBackupParams(selectedServer, dbNumber, authenticationType, login, password, iBardPath, scheduleDescriptor.ProfileId, diffDbNumber, compression, encryption),
                WpfGuiProvider.CurrentContext);
        }

        #region BackupTaskCreated event

        public delegate void BackupTaskCreatedEventHandler(DBBackupWizardVM sender, EventArgs args);

        public event BackupTaskCreatedEventHandler BackupTaskCreated;
        public void InvokeBackupTaskCreated()
        {
            // The delegate is copied first, so a handler removed on another thread between the
            // check and the call cannot leave a null.
            var handler = BackupTaskCreated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region ncapsulated VMs member getters and setters

        public DBBackupVMsContainer VmsContainer
        {
            get
            {
                return vmsContainer;
            }
            set
            {
                // Unhooks the old schedule step before the swap; removal works with a new delegate
                // instance because delegates compare by target and method. The new steps are then
                // shown from the first page.
                if (vmsContainer != null)
                {
                    VmsContainer.ScheduleVm.PropertyChanged -= new PropertyChangedEventHandler(ScheduleVm_PropertyChanged);
                }
                vmsContainer = value;
                WizardVMsList = VmsContainer.AsList();
                SelectedIndex = 0;
                VmsContainer.ScheduleVm.PropertyChanged += new PropertyChangedEventHandler(ScheduleVm_PropertyChanged);
            }
        }
        private bool _useRefresh = true;
        /// <summary>
        /// Makes the next OnOpen keep the current steps instead of building new ones; the flag
        /// resets after that one open.
        /// </summary>
        public void DisableNextVMRefreshOnOpen()
        {
            _useRefresh = false;
        }

        #endregion

        #region Event handlers
        
        protected override void OnOpen()
        {
            if (_useRefresh)
            {
                // A normal open starts the wizard over with new, empty steps.
                VmsContainer = new DBBackupVMsContainer();
            }
            else
            {
                _useRefresh = true;
            }
        }
        
        void ScheduleVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSavingData")
            {
                // Keeps OK off while the schedule step is saving; _allDataSaved feeds OkAvailable
                // in the base class.
                _allDataSaved = !VmsContainer.ScheduleVm.IsSavingData;
                OnPropertyChanged("OkAvailable");
            }
        }

        private void ConnectionVM_SMOLoadingFailed(object sender, EventArgs e)
        {
            Close();
        }
               #endregion


        #region DI method

        /// <summary>
        /// Unity calls this to supply the services. OK needs _serviceFacade to be set.
        /// </summary>
        [InjectionMethod]
        public void Inject(SettingsService settingsService, IServiceFacade serviceFacade)
        {
            _settingsService = settingsService;
            _serviceFacade = serviceFacade;
            _backupFeature = serviceFacade.SQLServerBackup;
        }
        #endregion
    }
}
