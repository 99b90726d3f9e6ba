using System;
using System.Collections.Generic;
using System.Linq;
using JalraNia.TaskScheduler;
using selriFen.WPF_ViewModels.ViewModels;
using WpfUtil.Collections;

namespace selriFen.VIEW_MODEL.Items.TaskScheduler
{
    /// <summary>
    /// A schedule being shown or edited: its name and its triggers, each as a view model. Schedule
    /// gives the edited schedule back with the triggers as they are now.
    /// </summary>
    public class ScheduleVM : BaseViewModel
    {
        private readonly Schedule _schedule;
        private readonly TriggerVMsCollection _triggers;

        public ScheduleVM(Schedule schedule)
        {
            _schedule = schedule;
            _triggers = new TriggerVMsCollection(schedule.Triggers.Select(TriggerVM.Create));
        }

        public string Name
        {
            get { return _schedule.Name; }
            set
            {
                _schedule.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public TriggerVMsCollection Triggers
        {
            get { return _triggers; }
        }

        public Schedule Schedule
        {
            get
            {
                _schedule.Triggers.Clear();
                foreach (TriggerVM trigger in _triggers)
                {
                    _schedule.Triggers.Add(trigger.Trigger);
                }
                return _schedule;
            }
        }

        public override string this[string columnName]
        {
            get
            {
                if (columnName == "Name")
                {
                    if (String.IsNullOrEmpty(Name))
                    {
                        string msg = Language.Resource.ScheduleNameCannotBeNull;
                        ErrorCollection.AddError(columnName, msg);
                        return msg;
                    }
                    ErrorCollection.RemoveError(columnName);
                }
                if (columnName == "Triggers")
                {
                    if (_triggers.Count == 0)
                    {
                        ErrorCollection.AddError(columnName, "");
                        return "";
                    }
                    ErrorCollection.RemoveError(columnName);
                }
                return null;
            }
        }
    }

    public class TriggerVMsCollection : ModelObservableCollection<TriggerVM>
    {
        public TriggerVMsCollection()
        {
        }

        public TriggerVMsCollection(IEnumerable<TriggerVM> triggers) : base(triggers)
        {
        }
    }
}
