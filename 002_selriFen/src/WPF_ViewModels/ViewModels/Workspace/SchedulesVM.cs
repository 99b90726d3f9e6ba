/*
 * Exposes a schedules tab by forwarding to a BaseSchedulesVM, which holds the schedule list, the
 * selection, the edit view model, the saving flag and the add, remove and edit commands. The
 * BaseSchedulesVM is resolved and opened only in OnFirstOpen, so the forwarding members need that
 * first open to have run. Every property change it raises is raised again here under the same
 * name, so bindings to this class follow its state.
 */
using WpfUtil.Interactiviti;
using IBardClient.WPF_Model;
using System.ComponentModel;
using selriFen.VIEW_MODEL.Items.TaskScheduler;
using selriFen.VIEW_MODEL.Windows;

using Unity; 
using selriFen.WPF_ViewModels.ViewModels.Windows;
using ServiceClientCommon;
using Language;
using System.Windows.Input;
using selriFen.WPF_ViewModels.Utils;
using selriFen.Infrastructure;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    public class SchedulesVM : TabViewModel
    {
      
       public ScheduleDescriptorVMsList SchedulesList
        {
            get
            {
                return _baseSchedulesVM.SchedulesList;
            }
        }

      
        public ScheduleDescriptorVM SelectedSchedule
        {
            get
            {
                return _baseSchedulesVM.SelectedSchedule;
            }

            set
            {
                _baseSchedulesVM.SelectedSchedule = value;

                OnPropertyChanged("SelectedSchedule");
 
            }
        }



        #region scheduleEdit
        private int _selectedScheduleIndex;
        #endregion
       


      
        /// <summary>
        /// Kept in this class only; unlike SetSelectedScheduleIndex, it is not passed on to
        /// BaseSchedulesVM.
        /// </summary>
        public int SelectedScheduleIndex
        {
            get
            {
                return _selectedScheduleIndex;
            }

            set
            {
                _selectedScheduleIndex = value;

                OnPropertyChanged("SelectedScheduleIndex");
            }
        }

        


       

        private BaseSchedulesVM _baseSchedulesVM;


        protected override void OnRegister()
        {
            
        }

        protected override void OnFirstOpen()
        {
            base.OnFirstOpen();
            _baseSchedulesVM = VMContainer.Resolve<BaseSchedulesVM>();
            _baseSchedulesVM.Open();
            _baseSchedulesVM.PropertyChanged += new PropertyChangedEventHandler(_baseSchedulesVM_PropertyChanged);

        }

        /// <summary>
        /// Raises the same name again, which reaches bindings only where this class has a property
        /// of that name, such as SelectedSchedule or IsSavingData.
        /// </summary>
        void _baseSchedulesVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        protected override void OnOpen()
        {


            base.OnOpen();
            // Raised on each open, so the view reads the list from BaseSchedulesVM again.
            OnPropertyChanged("SchedulesList");

        }


        public ICommand AddScheduleCommand
        {
            get
            {
                return _baseSchedulesVM.AddScheduleCommand;
            }
        }


        public ICommand RemoveScheduleCommand
        {
            get
            {
                return _baseSchedulesVM.RemoveScheduleCommand;
            }
        }

        public ICommand EditScheduleCommand
        {
            get
            {
                return _baseSchedulesVM.EditScheduleCommand;
            }
        }

       

        
             



        #region editSchedule

        public ScheduleEditVM ScheduleForEditVM 
        {
            get
            {
                // Reads the _scheduleEditVM field of BaseSchedulesVM directly.
                return _baseSchedulesVM._scheduleEditVM; 
            }
        }

        

        public void SetSelectedScheduleIndex(int selectedIndex)
        {
            _baseSchedulesVM.SetSelectedScheduleIndex(selectedIndex);
        }
        #endregion

        public bool IsSavingData
        {
            get
            {
                return _baseSchedulesVM.IsSavingData;
            }

            set
            {
                // No notification is raised here; a change that BaseSchedulesVM raises for
                // IsSavingData reaches bindings through the forwarding handler.
                _baseSchedulesVM.IsSavingData = value;
            }
        }
    }
}
