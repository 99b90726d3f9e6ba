using System;
using JalraNia.TaskScheduler;
using selriFen.WPF_ViewModels.ViewModels;

namespace selriFen.VIEW_MODEL.Items.TaskScheduler
{
    /// <summary>
    /// One trigger of a schedule being edited. Setting a property writes it into the trigger and
    /// raises TriggerPropertyChanged, so the dialog refreshes the description.
    /// </summary>
    public abstract class TriggerVM : BaseViewModel, ICloneable
    {
        private readonly Trigger _trigger;
        private string _description;

        protected TriggerVM(Trigger trigger)
        {
            _trigger = trigger;
            if (_trigger.RepeatInterval == null)
            {
                _trigger.RepeatInterval = new RepeatInterval();
            }
            RefreshDescription();
        }

        public static TriggerVM Create(Trigger trigger)
        {
            if (trigger is DailyTrigger) return new DailyTriggerVM((DailyTrigger)trigger);
            if (trigger is WeeklyTrigger) return new WeeklyTriggerVM((WeeklyTrigger)trigger);
            if (trigger is MonthlyTrigger) return new MonthlyTriggerVM((MonthlyTrigger)trigger);
            if (trigger is OnIdleTrigger) return new OnIdleTriggerVM((OnIdleTrigger)trigger);
            throw new NotSupportedException(trigger.GetType().Name);
        }

        public event EventHandler<EventArgs> TriggerPropertyChanged;

        public Trigger Trigger
        {
            get { return _trigger; }
        }

        public TriggerType Type
        {
            get { return _trigger.Type; }
        }

        public string Name
        {
            get { return _trigger.Name; }
        }

        public string Description
        {
            get { return _description; }
        }

        public bool IsRepeatEnabled
        {
            get { return _trigger.RepeatInterval.Enabled; }
            set { _trigger.RepeatInterval.Enabled = value; OnTriggerPropertyChanged("IsRepeatEnabled"); }
        }

        public TimeSpan RepeatSpan
        {
            get { return _trigger.RepeatInterval.RepeatSpan; }
            set { _trigger.RepeatInterval.RepeatSpan = value; OnTriggerPropertyChanged("RepeatSpan"); }
        }

        public TimeSpan DurationSpan
        {
            get { return _trigger.RepeatInterval.DurationSpan; }
            set { _trigger.RepeatInterval.DurationSpan = value; OnTriggerPropertyChanged("DurationSpan"); }
        }

        public void RefreshDescription()
        {
            _description = _trigger.Name;
            OnPropertyChanged("Description");
        }

        public object Clone()
        {
            return Create(_trigger.CloneTrigger());
        }

        protected void OnTriggerPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
            EventHandler<EventArgs> handler = TriggerPropertyChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public override string this[string columnName]
        {
            get
            {
                string msg = null;
                try
                {
                    _trigger.Accept(new IBardClient.WPF_Model.SchedulesService.ContraintsCheckVisitor());
                }
                catch (selriFen.WPF_Model.Services.ConstraintsNotSatisfiedException e)
                {
                    msg = e.Message;
                }
                if (msg != null)
                {
                    ErrorCollection.AddError("Trigger", msg);
                }
                else
                {
                    ErrorCollection.RemoveError("Trigger");
                }
                return columnName == "Description" ? msg : null;
            }
        }
    }

    public class DailyTriggerVM : TriggerVM
    {
        private readonly DailyTrigger _daily;

        public DailyTriggerVM(DailyTrigger trigger) : base(trigger)
        {
            _daily = trigger;
        }

        public TimeSpan BeginTime
        {
            get { return _daily.BeginTime; }
            set { _daily.BeginTime = value; OnTriggerPropertyChanged("BeginTime"); }
        }

        public short DaysInterval
        {
            get { return _daily.DaysInterval; }
            set { _daily.DaysInterval = value; OnTriggerPropertyChanged("DaysInterval"); }
        }
    }

    public class WeeklyTriggerVM : TriggerVM
    {
        private readonly WeeklyTrigger _weekly;

        public WeeklyTriggerVM(WeeklyTrigger trigger) : base(trigger)
        {
            _weekly = trigger;
        }

        public TimeSpan BeginTime
        {
            get { return _weekly.BeginTime; }
            set { _weekly.BeginTime = value; OnTriggerPropertyChanged("BeginTime"); }
        }

        public short WeeksInterval
        {
            get { return _weekly.WeeksInterval; }
            set { _weekly.WeeksInterval = value; OnTriggerPropertyChanged("WeeksInterval"); }
        }

        public bool IsMondayIncluded { get { return _weekly.IsMondayIncluded; } set { _weekly.IsMondayIncluded = value; OnTriggerPropertyChanged("IsMondayIncluded"); } }
        public bool IsTuesdayIncluded { get { return _weekly.IsTuesdayIncluded; } set { _weekly.IsTuesdayIncluded = value; OnTriggerPropertyChanged("IsTuesdayIncluded"); } }
        public bool IsWednesdayIncluded { get { return _weekly.IsWednesdayIncluded; } set { _weekly.IsWednesdayIncluded = value; OnTriggerPropertyChanged("IsWednesdayIncluded"); } }
        public bool IsThursdayIncluded { get { return _weekly.IsThursdayIncluded; } set { _weekly.IsThursdayIncluded = value; OnTriggerPropertyChanged("IsThursdayIncluded"); } }
        public bool IsFridayIncluded { get { return _weekly.IsFridayIncluded; } set { _weekly.IsFridayIncluded = value; OnTriggerPropertyChanged("IsFridayIncluded"); } }
        public bool IsSaturdayIncluded { get { return _weekly.IsSaturdayIncluded; } set { _weekly.IsSaturdayIncluded = value; OnTriggerPropertyChanged("IsSaturdayIncluded"); } }
        public bool IsSundayIncluded { get { return _weekly.IsSundayIncluded; } set { _weekly.IsSundayIncluded = value; OnTriggerPropertyChanged("IsSundayIncluded"); } }
    }

    public class MonthlyTriggerVM : TriggerVM
    {
        private readonly MonthlyTrigger _monthly;

        public MonthlyTriggerVM(MonthlyTrigger trigger) : base(trigger)
        {
            _monthly = trigger;
        }

        public TimeSpan BeginTime
        {
            get { return _monthly.BeginTime; }
            set { _monthly.BeginTime = value; OnTriggerPropertyChanged("BeginTime"); }
        }

        /// <summary>
        /// One flag per day of the month; the array is the trigger's own.
        /// </summary>
        public bool[] DaysOfMonth
        {
            get { return _monthly.DaysOfMonth; }
        }
    }

    public class OnIdleTriggerVM : TriggerVM
    {
        private readonly OnIdleTrigger _onIdle;

        public OnIdleTriggerVM(OnIdleTrigger trigger) : base(trigger)
        {
            _onIdle = trigger;
        }

        public uint IdleTime
        {
            get { return _onIdle.IdleTime; }
            set { _onIdle.IdleTime = value; OnTriggerPropertyChanged("IdleTime"); }
        }
    }
}
