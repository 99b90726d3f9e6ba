/*
 * Edits one schedule and its triggers in a dialog. Each time the window opens it builds a fresh
 * template trigger for each of the daily, weekly, monthly and on-idle types, all starting at the
 * current time of day, and it selects the schedule's first trigger. Adding a trigger appends a
 * clone of the daily template. Changing the edited type swaps the selected trigger for a clone of
 * that type's template. OK validates the schedule and then its triggers, and closes with a true
 * result only if all of them pass. Schedule must be set before the window opens, because Name,
 * Triggers and the error indexer read it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using selriFen.VIEW_MODEL.Items.TaskScheduler;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels;
using JalraNia.TaskScheduler;
using selriFen.WPF_VIEW.Parts;
using WpfUtil.LongBindingCache;
using JalraNia.TaskScheduler.Enums;
using Unity;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems;
using selriFen.VIEW_MODEL.Windows;
using ServiceClientCommon.Exceptions;
using ServiceClientCommon;

namespace selriFen.VIEW_MODEL.Windows
{
	/// <summary>
	/// In charge to use functionality relative to SchedulerTask manager.
	/// </summary>
	public class ScheduleEditVM : WindowViewModel
	{
		public delegate void BeginOKCommandExecuteEventHandler(ScheduleEditVM sender, EventArgs args);

		public event BeginOKCommandExecuteEventHandler BeginOKCommandExecute;

		private void InvokeBeginOKCommandExecute(EventArgs args)
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot leave a null delegate to invoke.
			BeginOKCommandExecuteEventHandler handler = BeginOKCommandExecute;
			if (handler != null) { handler(this, args); }
		}

		public delegate void EndOKCommandExecuteEventHandler(ScheduleEditVM sender, EventArgs args);

		public event EndOKCommandExecuteEventHandler EndOKCommandExecute;

		private void InvokeEndOKCommandExecute(EventArgs args)
		{
			EndOKCommandExecuteEventHandler handler = EndOKCommandExecute;
			if (handler != null) { handler(this, args); }
		}		
		
		#region Bindings
		//--------------------------------------------

		bool _isNew;
		/// <summary>
		/// Tells if you are adding a new one or editing one.
		/// True means adding.
		/// </summary>
		public bool IsNew
		{
			get { return _isNew; }
			set { _isNew = value; OnPropertyChanged("IsNew"); }
		}

		/// <summary>
		/// Name of this schedule.
		/// </summary>
		public string Name
		{
			get { return _schedule.Name; }
			set { _schedule.Name = value; OnPropertyChanged("Name"); }
		}

		ScheduleVM _schedule;
		public ScheduleVM Schedule
		{
			get { return _schedule; }
			// The setter calls into the new schedule, so it expects a non-null value, and it
			// re-raises change notifications so bound views refresh after the swap.
			set { _schedule = value; OnPropertyChanged("Schedule"); OnPropertyChanged("SelectedTrigger"); _schedule.RaisePropertyChangeForEach(); }
		}

		public TriggerVMsCollection Triggers
		{
			get { return _schedule.Triggers; }
		}

		TriggerVM _selectedTrigger;

		public TriggerVM SelectedTrigger
		{
			get { return _selectedTrigger; }
			set
			{
				// The old trigger is unhooked before the new one is hooked, so only the selected
				// trigger refreshes its description on change.
				if (_selectedTrigger != null)
				{
					_selectedTrigger.TriggerPropertyChanged -= new EventHandler<EventArgs>(EditedItem_TriggerPropertyChanged);
				}
				_selectedTrigger = (TriggerVM)value;
				if (_selectedTrigger != null)
				{
					_selectedTrigger.TriggerPropertyChanged += new EventHandler<EventArgs>(EditedItem_TriggerPropertyChanged);
				}
				OnPropertyChanged("SelectedTrigger");
				// EditedTriggerType is read from the selected trigger, so it changes together with
				// the selection.
				OnPropertyChanged("EditedTriggerType");
			}
		}

		int _oldSelectedTriggerIndex;
		int _selectedTriggerIndex;

		public int SelectedTriggerIndex
		{
			get { return _selectedTriggerIndex; }
			// This setter raises no property change, so values assigned by the commands are not
			// pushed to the view.
			set { _oldSelectedTriggerIndex = _selectedTriggerIndex; _selectedTriggerIndex = value; }
		}

		void EditedItem_TriggerPropertyChanged(object sender, EventArgs e)
		{
			SelectedTrigger.RefreshDescription();
		}

		public TriggerType EditedTriggerType
		{
			get { return SelectedTrigger.Type; }
			set
			{
				// Changing the type replaces the trigger: the current object leaves the collection
				// and a copy of the prepared object for the new type is added at the end. Its position in
				// the list therefore changes. Edits on the old trigger are not carried over.
				_schedule.Triggers.Remove(SelectedTrigger);
				// Example: a daily trigger at index 0 of three, switched to weekly, is removed and
				// a weekly clone is added at index 2.
				SetEditedTiggerBasedOnType(value);
				// The collection receives a clone, so the template itself stays unshared and can
				// be cloned again on the next switch.
				SelectedTrigger = (TriggerVM)SelectedTrigger.Clone();
				_schedule.Triggers.Add(SelectedTrigger);
				OnPropertyChanged("EditedTriggerType");
				OnPropertyChanged("SelectedTrigger");
			}
		}		
		
		void SetTriggerVMOfEditedType()
		{
			switch (EditedTriggerType)
			{
				case TriggerType.Daily:
					DailyTrigger = (DailyTriggerVM)SelectedTrigger;
					break;
				case TriggerType.Weekly:
					WeeklyTrigger = (WeeklyTriggerVM)SelectedTrigger;
					break;
				case TriggerType.Monthly:
					MonthlyTrigger = (MonthlyTriggerVM)SelectedTrigger;
					break;
				case TriggerType.OnIdle:
					OnIdleTrigger = (OnIdleTriggerVM)SelectedTrigger;
					break;
			}
		}

		void SetEditedTiggerBasedOnType(TriggerType type)
		{
			// Types not handled here leave SelectedTrigger unchanged; the call below then
			// refreshes it either way.
			switch (type)
			{
				case TriggerType.Daily:
					SelectedTrigger = DailyTrigger;
					break;
				case TriggerType.Weekly:
					SelectedTrigger = WeeklyTrigger;
					break;
				case TriggerType.Monthly:
					SelectedTrigger = MonthlyTrigger;
					break;
				case TriggerType.OnIdle:
					SelectedTrigger = OnIdleTrigger;
					break;
			}
			SelectedTrigger.RaisePropertyChangeForEach();
		}

		public DailyTriggerVM DailyTrigger
		{
			get;
			set;
		}

		public WeeklyTriggerVM WeeklyTrigger
		{
			get;
			set;
		}

		public OnIdleTriggerVM OnIdleTrigger
		{
			get;
			set;
		}

		public MonthlyTriggerVM MonthlyTrigger
		{
			get;
			set;
		}

		//--------------------------------------

		#endregion

		protected override void OnOpen()
		{
			// The templates are rebuilt on every open, so their begin time follows the moment of
			// opening.
			RefreshIntervals();

			_oldSelectedTriggerIndex = -1;

			SelectedTrigger = Triggers.FirstOrDefault();			

			// Raise property change for all of this class
			OnPropertyChanged("EditedTriggerType");
			OnPropertyChanged("SelectedTrigger");
			OnPropertyChanged("Schedule");
			OnPropertyChanged("Triggers");
			OnPropertyChanged("Name");
		}

		private void RefreshIntervals()
		{
			// Example: opening at 14:05:30 gives every template a begin time of 14:05:30.
			TimeSpan beginT = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

			// This same interval is assigned to all four templates: repeating is off, with a
			// 15-minute step over a 1-hour duration.
			RepeatInterval interval = new RepeatInterval()
				{
					Enabled = false,
					RepeatSpan = new TimeSpan(0, 15, 0),
					DurationSpan = new TimeSpan(1, 0, 0) // 1 Hour
				};

			{
				DailyTrigger dT = new DailyTrigger();
				dT.BeginTime = beginT;
				dT.RepeatInterval = interval;
				dT.DaysInterval = 1;
				DailyTrigger = new DailyTriggerVM(dT);

				{
					WeeklyTrigger wT = new WeeklyTrigger();
					wT.BeginTime = beginT;
					wT.RepeatInterval = interval;
					wT.WeeksInterval = 1;
					wT.WeekDays = 0; // No day selected.
					WeeklyTrigger = new WeeklyTriggerVM(wT);
					// WeekDays starts at 0, and Monday is then set through the view model so it is
					// the only selected day.
					WeeklyTrigger.IsMondayIncluded = true; // Start with monday

					{
						MonthlyTrigger mT = new MonthlyTrigger();
						mT.BeginTime = beginT;
						mT.RepeatInterval = interval;
						
						MonthlyTrigger = new MonthlyTriggerVM(mT);
						// By default first day is selected.
						MonthlyTrigger.DaysOfMonth[0] = true; 

						{
							OnIdleTrigger oT = new OnIdleTrigger();							
							oT.RepeatInterval = interval;
							oT.IdleTime = 100;

							OnIdleTrigger = new OnIdleTriggerVM(oT);
						}
					}
				}
			}
		}

		#region Commands

		public ICommand AddTriggerCommand
		{
			get
			{
				return new RelayCommand(param =>
				{
					// New triggers are always daily clones. Example: with three triggers, the new
					// one lands at index 3 and becomes selected.
					TriggerVM trigger = (TriggerVM)DailyTrigger.Clone();
					_schedule.Triggers.Add(trigger);
					SelectedTrigger = trigger;
					SelectedTriggerIndex = _schedule.Triggers.Count-1;
				}, param => true);
			}
		}

		public ICommand RemoveTriggerCommand
		{
			get
			{
				return new RelayCommand(param =>
				{
					// The item before the removed one gets selected. Example: removing index 2
					// selects index 1, and removing index 0 selects the item that moves up into
					// index 0.
					int selectedIndex = SelectedTriggerIndex;
					// Set next item selected
					selectedIndex--;
					if (selectedIndex < 0)
					{
						selectedIndex = 0;
					}
					_schedule.Triggers.Remove(SelectedTrigger);
					SelectedTriggerIndex = selectedIndex;
					// When the list becomes empty, SelectedTrigger keeps its previous value.
					if (_schedule.Triggers.Count > 0)
					{
						SelectedTrigger = _schedule.Triggers[selectedIndex];
					}
					
				}, param => true);
			}
		}

		public ICommand OKCommand
		{
			get
			{
				return new RelayCommand(param =>
				{
					// Errors are shown before checking, so messages appear even when validation
					// stops the close.
					ErrorVisibility = true;
					if (!_schedule.Validate()) { return; }
					foreach (TriggerVM item in _schedule.Triggers)
					{
                        // The first invalid trigger ends the command and the dialog stays open.
                        if (!item.Validate()) { return; }
                            
					}
					DialogResult = true;					
					Close();              
				}, param => true);
			}
		}		

		public ICommand CancelCommand
		{
			get
			{
				return new RelayCommand(param =>
				{
					// Cancel only sets a false result; changes already written into the schedule
					// are not undone here.
					DialogResult = false;
					Close();

				}, param => true);
			}
		}


		#endregion



		#region Validations

		/// <summary>
		/// Gets the error message for the property with the given name.
		/// </summary>
		public override string this[string columnName]
		{
            // Error lookups are passed to the schedule, so per-trigger errors come from each
            // trigger's own validation.
            get { return _schedule[columnName]; }           
		}

		#endregion

	}

}
