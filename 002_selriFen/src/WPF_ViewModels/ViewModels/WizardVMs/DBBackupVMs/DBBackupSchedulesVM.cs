/*
 * Holds the schedule step of the database backup wizard. The step keeps how many full and
 * differential backups to retain, plus the compression and encryption choices. Schedule selection
 * and the add and edit commands are delegated to a workspace SchedulesVM, which OnFirstOpen builds
 * and opens, so the delegating members need that to have run first. Choosing a descriptor loads
 * the full Schedule through SchedulesService and wraps it in a ScheduleVM, whose triggers are
 * exposed to the view. DBBackupViewModelsBridge gives the wizard's three steps shared read access
 * to the connection step's server and credentials and to the SQL Server backup feature.
 */
using IBardClient.WPF_Model;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.TaskScheduler;
using selriFen.Infrastructure;
using selriFen.VIEW_MODEL.Items.TaskScheduler;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using ServiceClientCommon;
using System;
using System.Linq;
using System.Windows.Input;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.DBBackupVMs
{
    public class DBBackupScheduleVM : BaseViewModel
    {
        /// <summary>
        /// Starts at 1, the lowest value MaximumDBBackups lets through. The differential count
        /// below has no floor and starts at 0.
        /// </summary>
        private uint _dbBackupFiles = 1;
        private uint _dbBackupDifferentialFiles;
        public DBBackupViewModelsBridge VMBridge { private get; set; }
        private SchedulesVM _schedulesVM;
        private SchedulesService _schedulesService;
        private ScheduleVM _selectedSchedule;

        /// <summary>
        /// Returns -1 when no descriptor is chosen, otherwise the chosen item's own ItemIndex.
        /// Reading it needs OnFirstOpen to have created _schedulesVM.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (_schedulesVM.SelectedSchedule != null)
                {
                    return _schedulesVM.SelectedSchedule.ItemIndex;
                }
                else
                {
                    return -1;
                }
            }
        }


        public uint MaximumDBBackups
        {
            get
            {
                return _dbBackupFiles;
            }
            set
            {
                // Clamps to at least one: setting 0 stores 1, while any larger value, such as 5,
                // is kept as is.
                _dbBackupFiles = value < 1 ? 1 : value;
                OnPropertyChanged("MaximumDBBackups");
            }
        }
        
        public uint MaximumDifferentialDBBcakups
        {
            get
            {
                return _dbBackupDifferentialFiles;
            }
            set
            {
                _dbBackupDifferentialFiles = value;
                OnPropertyChanged("MaximumDifferentialDBBcakups");
            }
        }

        public ScheduleDescriptorVMsList SchedulesList { get { return _schedulesVM.SchedulesList; } }

        /// <summary>
        /// Set only while the SchedulesList handler clears the selection, so that the setter
        /// accepts a null it otherwise ignores.
        /// </summary>
        private bool reloadInternal = false;

        private bool _compression;
        public bool Compression
        {
            get
            {
                return _compression;
            }
            set
            {
                _compression = value;
                OnPropertyChanged("Compression");
            }
        }

        public bool IsEncryptionAvaliable
        {
            get
            {
                // Asks the service facade on every read whether an encryption key is set.
                IServiceFacade sf = ModelContainer.Resolve<IServiceFacade>();
                var result = sf.CryptingProperties.IsKeySet;
                return result;
            }
        }

        public bool IsSavingData
        {
            get { return _schedulesVM.IsSavingData; }
            set { _schedulesVM.IsSavingData = value; }
        }

        private EncryptionType _encryptionType;
        public EncryptionType EncryptionType
        {
            get { return _encryptionType; }
            set
            {
                // Raises PropertyChanged only on a real change.
                if (_encryptionType != value)
                {
                    _encryptionType = value;
                    OnPropertyChanged("EncryptionType");
                }
            }
        }

        /// <summary>
        /// Gives the triggers of the fully loaded schedule, or null when no schedule is chosen.
        /// </summary>
        public TriggerVMsCollection Triggers
        {
            get
            {
                if (_selectedSchedule != null)
                {
                    return _selectedSchedule.Triggers;
                }
                else
                {
                    return null;
                }
            }
        }

        public ScheduleDescriptorVM SelectedScheduleDescriptor
        {
            get
            {
                return _schedulesVM.SelectedSchedule;
            }
            set
            {
                // A null written by the view is dropped unless reloadInternal is set, so an
                // ordinary deselection keeps the current schedule.
                if (reloadInternal || value != null)
                {
                    _schedulesVM.SelectedSchedule = value;
                    // SelectedIndex already reads the value just assigned, or -1 for null, and
                    // that index is pushed back to the inner view model.
                    _schedulesVM.SetSelectedScheduleIndex(SelectedIndex);
                    if (value != null)
                    {
                        // Loads the whole Schedule for the chosen descriptor through the service
                        // and wraps it, which gives Triggers its data.
                        Schedule s = _schedulesService.Get(SelectedScheduleDescriptor);
                        _selectedSchedule = new ScheduleVM(s);
                    }
                    else
                    {
                        _selectedSchedule = null;
                    }
                    // These notices cover every value that follows from the selection, so the view
                    // re-reads the index and triggers together.
                    OnPropertyChanged("SelectedScheduleDescriptor");
                    OnPropertyChanged("SelectedIndex");
                    OnPropertyChanged("SelectedSchedule");
                    OnPropertyChanged("Triggers");
                }
            }
        }

        public ICommand EditScheduleCommand
        {
            get { return _schedulesVM.EditScheduleCommand; }
        }
        public ICommand AddScheduleCommand
        {
            get { return _schedulesVM.AddScheduleCommand; }
        }
        protected override void OnOpen()
        {
            if (SchedulesList.Count > 0)
            {
                // Single throws unless exactly one listed descriptor has the DBBackupSchedule
                // type, so a non-empty list must hold one such entry.
                SelectedScheduleDescriptor = SchedulesList.Single(sl => sl.Type == ScheduleType.DBBackupSchedule);
            }
            OnPropertyChanged("MaximumDBBackups");
            OnPropertyChanged("MaximumDifferentialDBBcakups");
            OnPropertyChanged("SelectedScheduleDescriptor");
        }

        protected override void OnFirstOpen()
        {
            _schedulesService = ModelContainer.Resolve<SchedulesService>();
            // Builds and opens the inner view model, then selects its first entry. The list must
            // not be empty, because index 0 is read without a check. The handler is attached last,
            // so this first selection is not forwarded.
            _schedulesVM = VMContainer.BuildUpNew<SchedulesVM>();
            _schedulesVM.Open();
            SelectedScheduleDescriptor = _schedulesVM.SchedulesList[0];
            _schedulesVM.SetSelectedScheduleIndex(0);
            _schedulesVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_baseSchedulesVM_PropertyChanged);
        }

        /// <summary>
        /// Forwards every inner change under the same name. When the list is reloaded, it first
        /// clears and then restores the selection, so the schedule and its triggers are loaded
        /// again from the service.
        /// </summary>
        void _baseSchedulesVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SchedulesList")
            {
                reloadInternal = true;
                var firstSD = SelectedScheduleDescriptor;
                // reloadInternal lets this null through the setter, which drops _selectedSchedule.
                // The flag is reset before the old descriptor is set back, so that second call
                // takes the normal path.
                SelectedScheduleDescriptor = null;
                reloadInternal = false;
                SelectedScheduleDescriptor = firstSD;
            }
            OnPropertyChanged(e.PropertyName);
        }

    }

    /// <summary>
    /// Built by DBBackupVMsContainer and handed to all three steps. The server and login values are
    /// read live from the connection step, while the backup feature is resolved once, in the
    /// constructor.
    /// </summary>
    public class DBBackupViewModelsBridge
    {
        private readonly DBBackupConnectionVM _connectionVM;
        private DBBackupDatabasesVM _databasesVM;
        private DBBackupScheduleVM _schedulesVM;

        public DBBackupViewModelsBridge(DBBackupConnectionVM cvm, DBBackupDatabasesVM dvm, DBBackupScheduleVM svm)
        {
            _connectionVM = cvm;
            _databasesVM = dvm;
            _schedulesVM = svm;
            var sf = ModelContainer.Resolve<IServiceFacade>();
            _sqlServerBackupFeature = sf.SQLServerBackup;
        }

        public string SelectedSQLServer { get { return _connectionVM.SelectedServer; } }
        public string ServerLogin { get { return _connectionVM.Login; } }
        public string ServerPassword { get { return _connectionVM.Password; } }
        public JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType AuthenticationType { get { return _connectionVM.AuthenticationType; } }
        private readonly JalraNia.FunctionalSubsystems.DatabaseBackup.ISQLServerBackupFeature _sqlServerBackupFeature;
        public JalraNia.FunctionalSubsystems.DatabaseBackup.ISQLServerBackupFeature SQLBackupFeature { get { return _sqlServerBackupFeature; } }
    }
}
