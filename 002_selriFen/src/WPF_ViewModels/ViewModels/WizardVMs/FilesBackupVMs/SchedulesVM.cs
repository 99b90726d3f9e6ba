/*
 * Wizard step for choosing the schedule of a files backup. It wraps a workspace SchedulesVM that
 * owns the list, selection, commands and saving flag. Choosing a descriptor loads the full
 * Schedule through the injected SchedulesService, so its triggers can be shown. The choice is kept
 * in CommonObject: OnOpen reads it back, OnLeaveStep stores it, and OnFirstOpen stores the first
 * schedule so a value exists from the start. Next stays disabled while the inner view model
 * reports that it is saving data.
 */
using System.ComponentModel;

using IBardClient.WPF_Model;
using selriFen.Infrastructure;
using selriFen.VIEW_MODEL.Items.TaskScheduler;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.General;
using JalraNia.TaskScheduler;
using System.Windows.Input;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs
{
    public class SchedulesVM : WizardStepVM<FilesBackupWizardObject>
    {
        private selriFen.WPF_ViewModels.ViewModels.Workspace.SchedulesVM _schedulesVM;
        private ScheduleVM _selectedSchedule;
        private SchedulesService _schedulesService;
        #region implemantations of WizardStepBase<NewBackupTaskVM> 
        public override string Title
        {
            get
            {
                return Language.Resource.ChooseFilesBackupSchedule;
            }
        }
        #region ApplicationStructure Data Binding properties implementation
        public ScheduleDescriptorVMsList SchedulesList { get { return _schedulesVM.SchedulesList; } }

        private bool reloadInternal = false;
        public ScheduleDescriptorVM SelectedScheduleDescriptor
        {
            get
            {
                return _schedulesVM.SelectedSchedule;
            }
            set
            {
                // A null from the view is ignored unless the list handler sets reloadInternal, so
                // a schedule stays chosen.
                if (reloadInternal || value!=null)
                {
                    _schedulesVM.SelectedSchedule = value;
                    // SelectedIndex already reflects the value just set, or -1 for null.
                    _schedulesVM.SetSelectedScheduleIndex(SelectedIndex);
                    if (value != null)
                    {
                        // Needs Inject to have supplied _schedulesService before the first
                        // non-null choice.
                        Schedule s = _schedulesService.Get(SelectedScheduleDescriptor);
                        _selectedSchedule = new ScheduleVM(s);
                    }
                    else
                    {
                        _selectedSchedule = null;
                    }
                    OnPropertyChanged("SelectedScheduleDescriptor");
                    OnPropertyChanged("SelectedIndex");
                    OnPropertyChanged("SelectedSchedule");
                    OnPropertyChanged("Triggers");
                }
            }
        }

        public ScheduleVM SelectedSchedule
        {
            get
            {
                return _selectedSchedule;
            }
        }

        /// <summary>
        /// Reads the index stored in the inner view model through SetSelectedScheduleIndex, not the
        /// chosen item's ItemIndex.
        /// </summary>
        public int SelectedScheduleIndex
        {
            get
            {
                return _schedulesVM.SelectedScheduleIndex;
            }
        }

        public TriggerVMsCollection Triggers
        {
            get
            {
                if (_selectedSchedule!=null)
                {
                    return _selectedSchedule.Triggers;
                }
                else
                {
                    return null;
                }
            }
        }

        public bool IsDbSchedule
        {
            get
            {
                return false;
            }
        }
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


        public ICommand AddScheduleCommand
        {
            get { return _schedulesVM.AddScheduleCommand; }
        }

        public ICommand RemoveScheduleCommand
        {
            get { return _schedulesVM.RemoveScheduleCommand; }
        }

        public ICommand EditScheduleCommand
        {
            get { return _schedulesVM.EditScheduleCommand; }
        }
        #endregion
        #endregion

        #region DI methode

        /// <summary>
        /// Unity calls this to supply the service that loads full schedules.
        /// </summary>
        [Unity.InjectionMethod]
        public void Inject(SchedulesService schedulesService)
        {
            _schedulesService = schedulesService;
        }
        #endregion

        protected override void OnFirstOpen()
        {
            // Opens the inner view model and selects its first descriptor, so the list must not be
            // empty. It stores that choice through OnLeaveStep and attaches the handler last, so
            // none of these steps is relayed.
            _schedulesVM = VMContainer.BuildUpNew<selriFen.WPF_ViewModels.ViewModels.Workspace.SchedulesVM>();
            _schedulesVM.Open();
            SelectedScheduleDescriptor = _schedulesVM.SchedulesList[0];
            _schedulesVM.SetSelectedScheduleIndex(0);
            OnLeaveStep();
            _schedulesVM.PropertyChanged += new PropertyChangedEventHandler(_baseSchedulesVM_PropertyChanged);
        }

        /// <summary>
        /// Relays every inner change by name. A list reload clears and restores the selection,
        /// which reloads the schedule and its triggers, and a saving-state change also refreshes
        /// CanNext.
        /// </summary>
        void _baseSchedulesVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SchedulesList")
            {
                reloadInternal = true;
                var firstSD = SelectedScheduleDescriptor;
                // Passes the setter only because reloadInternal is set. It drops the loaded
                // schedule before the same descriptor is set again.
                SelectedScheduleDescriptor = null;
                reloadInternal = false;
                SelectedScheduleDescriptor = firstSD;
            }
            if (e.PropertyName == "IsSavingData")
            {
                OnPropertyChanged("CanNext");
            }
            OnPropertyChanged(e.PropertyName);
        }

        #region implemantations of WizardStepBase<NewBackupTaskVM> 
        protected override void OnOpen()
        {
            // Sets the inner selection directly, bypassing this class's setter, so
            // _selectedSchedule and Triggers are not reloaded here.
            _schedulesVM.SelectedSchedule = CommonObject.SelectedSchedule;
        }

        public override NextStepEffect OnLeaveStep()
        {
            CommonObject.SelectedSchedule = _schedulesVM.SelectedSchedule;
            return NextStepEffect.Proceed;
        }
        #endregion

        protected override void OnClose()
        {
            _schedulesVM.Close();
        }


        /// <summary>
        /// False while the inner view model is saving schedule data.
        /// </summary>
        public override bool CanNext
        {
            get
            {
                return !IsSavingData;
            }
        }

        public bool IsSavingData
        {
            get { return _schedulesVM.IsSavingData; }
            set
            {
                // Writes through to the inner view model. CanNext reads the same flag, so it is
                // refreshed.
                _schedulesVM.IsSavingData = value;
                OnPropertyChanged("CanNext");
            }
        }
    }
}
