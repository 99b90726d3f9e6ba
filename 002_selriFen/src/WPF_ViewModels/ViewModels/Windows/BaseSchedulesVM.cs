using System;
using System.Linq;
using System.Windows.Input;
using IBardClient.WPF_Model;
using JalraNia.DataElements;
using JalraNia.TaskScheduler;
using selriFen.Infrastructure;
using selriFen.VIEW_MODEL.Items.TaskScheduler;
using selriFen.VIEW_MODEL.Windows;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using Unity;

namespace selriFen.WPF_ViewModels.ViewModels.Windows
{
    /// <summary>
    /// The schedule list shared by the schedules tab and the wizards' schedule steps: it lists the
    /// service's schedules and adds, edits and removes them through SchedulesService, editing in
    /// ScheduleEditVM.
    /// </summary>
    public class BaseSchedulesVM : BaseViewModel
    {
        private SchedulesService _schedulesService;
        private ScheduleDescriptorVMsList _schedulesList = new ScheduleDescriptorVMsList();
        private ScheduleDescriptorVM _selectedSchedule;
        private int _selectedScheduleIndex = -1;
        private bool _isSavingData;
        private ICommand _addScheduleCommand;
        private ICommand _editScheduleCommand;
        private ICommand _removeScheduleCommand;

        public ScheduleEditVM _scheduleEditVM;

        [InjectionMethod]
        public void Inject(SchedulesService schedulesService)
        {
            _schedulesService = schedulesService;
        }

        public ScheduleDescriptorVMsList SchedulesList
        {
            get { return _schedulesList; }
        }

        public ScheduleDescriptorVM SelectedSchedule
        {
            get { return _selectedSchedule; }
            set
            {
                _selectedSchedule = value;
                OnPropertyChanged("SelectedSchedule");
            }
        }

        public int SelectedScheduleIndex
        {
            get { return _selectedScheduleIndex; }
        }

        public bool IsSavingData
        {
            get { return _isSavingData; }
            set
            {
                _isSavingData = value;
                OnPropertyChanged("IsSavingData");
            }
        }

        public void SetSelectedScheduleIndex(int selectedIndex)
        {
            _selectedScheduleIndex = selectedIndex;
            if (selectedIndex >= 0 && selectedIndex < _schedulesList.Count)
            {
                SelectedSchedule = _schedulesList[selectedIndex];
            }
        }

        protected override void OnOpen()
        {
            if (_schedulesService.AllSchedules == null)
            {
                _schedulesService.Open();
            }
            ReloadList(null);
        }

        private void ReloadList(IScheduleDescriptor toSelect)
        {
            var list = new ScheduleDescriptorVMsList();
            int index = 0;
            foreach (IScheduleDescriptor descriptor in _schedulesService.AllSchedules)
            {
                list.Add(new ScheduleDescriptorVM(descriptor, index++));
            }
            _schedulesList = list;
            OnPropertyChanged("SchedulesList");
            if (toSelect != null)
            {
                SelectedSchedule = _schedulesList.FirstOrDefault(s => s.ProfileId == toSelect.ProfileId);
                _selectedScheduleIndex = SelectedSchedule != null ? SelectedSchedule.ItemIndex : -1;
            }
        }

        public ICommand AddScheduleCommand
        {
            get
            {
                return LazyInit(ref _addScheduleCommand, () => new RelayCommand(param =>
                {
                    Schedule schedule = _schedulesService.CreateNewSchedule();
                    if (EditSchedule(schedule, true))
                    {
                        Save(() => _schedulesService.Add(schedule));
                    }
                }));
            }
        }

        public ICommand EditScheduleCommand
        {
            get
            {
                return LazyInit(ref _editScheduleCommand, () => new RelayCommand(param =>
                {
                    ScheduleDescriptorVM selected = _selectedSchedule;
                    if (selected == null)
                    {
                        return;
                    }
                    Schedule schedule = _schedulesService.Get(selected.Descriptor);
                    if (EditSchedule(schedule, false))
                    {
                        Save(() => _schedulesService.Set(selected.Descriptor, schedule));
                    }
                }));
            }
        }

        public ICommand RemoveScheduleCommand
        {
            get
            {
                return LazyInit(ref _removeScheduleCommand, () => new RelayCommand(param =>
                {
                    ScheduleDescriptorVM selected = _selectedSchedule;
                    if (selected == null)
                    {
                        return;
                    }
                    Save(() =>
                    {
                        _schedulesService.Remove(selected.Descriptor);
                        return null;
                    });
                }));
            }
        }

        /// <summary>
        /// Opens the edit dialog on the schedule; true when it was closed with OK.
        /// </summary>
        private bool EditSchedule(Schedule schedule, bool isNew)
        {
            _scheduleEditVM = VMContainer.Resolve<ScheduleEditVM>();
            _scheduleEditVM.IsNew = isNew;
            var scheduleVM = new ScheduleVM(schedule);
            _scheduleEditVM.Schedule = scheduleVM;
            _scheduleEditVM.OpenDialog();
            if (_scheduleEditVM.DialogResult == true)
            {
                // Writes the edited triggers back into the schedule.
                Schedule edited = scheduleVM.Schedule;
                return edited != null;
            }
            return false;
        }

        private void Save(Func<IScheduleDescriptor> save)
        {
            IsSavingData = true;
            try
            {
                ReloadList(save());
            }
            catch (ConstraintsNotSatisfiedException e)
            {
                MessageBoxHelper.ShowError(e.Message);
            }
            finally
            {
                IsSavingData = false;
            }
        }
    }
}
