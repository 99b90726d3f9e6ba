/*
 * View model for the workspace list of backup tasks. Unity supplies its services through Inject,
 * which also subscribes to the tasks service's in-progress counter. When that counter returns to
 * zero, the list is reloaded. The class keeps row selection in step with SelectedTasks and raises
 * the derived flags the view binds to. Commands resolve wizard view models from VMContainer and
 * open them as dialogs. Removal collects the selected rows on the calling thread, then hands the
 * work to the tasks service on a separate thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalraNia.FunctionalSubsystems;
using selriFen.VIEW_MODEL.Wizards.FilesSynchronizationVM;
using selriFen.VIEW_MODEL.Wizards.NetworkBackupVMs;
using selriFen.VIEW_MODEL.Workspace.Items;
using selriFen.WPF_Model.ObjectLists;
using selriFen.WPF_Model.Services;
using selriFen.WPF_VIEW.Parts.ListView;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.TaskList;
using System.Windows.Input;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs;
using System.Threading;
using Unity;
using Utils;
using IBardClient.WPF_Model;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Action;
using JalraNia.DataElements;
using ServiceClientCommon;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    internal partial class TasksVM : TaskNode
    {
        /// <summary>
        /// These four services stay null until Inject runs, so every property or command that reads
        /// them needs injection to have happened first.
        /// </summary>
        IServiceFacade _serviceFacade;
        FiltersService _filtersService;
        SchedulesService _schedulesService;
        BackupTasksService _tasksService;
        IList<IListItem> _selectedTasks;
        /// <summary>
        /// Shared backing field for both TasksInProgressCount and TasksInProgress.
        /// </summary>
        int _tasksInProgress = 0;

        public TasksVM():base("")
        {
            // IsTaskSelected is computed from the items, so a selection change must re-raise it
            // for bindings to refresh.
            SelectionChanged += new EventHandler<EventArgs>(TasksVM_SelectionChanged);
        }

        void TasksVM_SelectionChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsTaskSelected");
        }

        /// <summary>
        /// Unity calls this after construction because of the InjectionMethod attribute. It stores
        /// the services and subscribes to the counter of running operations.
        /// </summary>
        [InjectionMethod]
        public void Inject(SchedulesService schedulesService, FiltersService filtersService, BackupTasksService tasksService,
                            IServiceFacade serviceFacade)
        {
            _schedulesService = schedulesService;
            _filtersService = filtersService;
            _tasksService = tasksService;
            _serviceFacade = serviceFacade;

            _tasksService.TasksInProgressChanged += _tasksService_TasksInProgressChanged;
        }

        /// <summary>
        /// Every change updates the count, but only a drop to zero reloads the list. For example,
        /// going from 2 to 1 just refreshes the bound flags, while going from 1 to 0 also calls
        /// UpdateTaskList.
        /// </summary>
        void _tasksService_TasksInProgressChanged(object sender, TasksInProgressChangedEventArgs e)
        {
            TasksInProgressCount = e.OperationsCountInProgress;

            if ( TasksInProgressCount == 0 )
            {
                UpdateTaskList();
            }
        }

        public bool AreTasksInProgress
        {
            get { return _tasksInProgress > 0; }
        }

        /// <summary>
        /// False while operations run. It is also false when the list holds exactly one entry and
        /// that entry is null; any other item count, or a null Items, leaves it enabled.
        /// </summary>
        public bool IsListEnabled
        {
            get { return !AreTasksInProgress && (Items == null || Items.Count != 1 || 
                                                 Items[0] != null); }
        }

        /// <summary>
        /// The setter raises three notifications because AreTasksInProgress and IsListEnabled are
        /// both derived from the same count.
        /// </summary>
        public int TasksInProgressCount
        {
            get { return _tasksInProgress; }
            set
            {
                _tasksInProgress = value;
                OnPropertyChanged("TasksInProgressCount");
                OnPropertyChanged("AreTasksInProgress");
                OnPropertyChanged("IsListEnabled");
            }
        }

        public bool IsDbBackupEnabled
        {
            get { return _tasksService.IsDBBackupEnabled; }
        }

        /// <summary>
        /// Writes the same field as TasksInProgressCount, but raises only its own notification.
        /// Bindings on AreTasksInProgress and IsListEnabled are not told of changes made here.
        /// </summary>
        public int TasksInProgress
        {
            get { return _tasksInProgress; }
            set
            {
                _tasksInProgress = value;
                OnPropertyChanged("TasksInProgress");
            }
        }

        /// <summary>
        /// Returns an explanatory tooltip only while database backup is disabled. A null value
        /// means no tooltip.
        /// </summary>
        public string DBBackupToolTip
        {
            get
            {
                if (!_tasksService.IsDBBackupEnabled)
                {
                    return Language.Resource.TT_DatabaseBackupMenuItemOnDisabled;
                }
                return null;
            }
        }

        public bool IsTaskSelected
        {
            // Null entries are skipped because the item list can contain them, as IsListEnabled
            // also allows.
            get { return Items.Any(i => i != null && ((IListItem)i).IsSelected); }
        }

        public IList<IListItem> SelectedTasks
        {
            get { return _selectedTasks; }
            // Marks each non-null row as selected only if it is in the new list, so rows left out
            // are deselected. For example, assigning [B] over rows A, B, C leaves only B selected,
            // and assigning null clears all rows.
            set
            {
                _selectedTasks = value;

                foreach ( IListItem item in Items )
                {
                    if ( item != null )
                    {
                        item.IsSelected = value != null && _selectedTasks.Contains(item);
                    }
                }
                OnPropertyChanged("SelectedTasks");
                OnPropertyChanged("IsTaskSelected");
            }
        }

        public IList<IScheduleDescriptor> FilesSchedules
        {
            get { return _schedulesService.FilesScheduleDatas; }
        }

        public FilterDatasList FilesFilters
        {
            get { return _filtersService.FilterDatas; }
        }

        protected override void OnOpen()
        {
            // The task list is reloaded every time this node is opened.
            UpdateTaskList();
        }

        public ICommand AddFilesBackupCommand
        {
            get
            {
                // The getter builds a new RelayCommand on each read. When executed, the command
                // resolves the wizard from VMContainer and shows it as a dialog.
                return new RelayCommand((param) =>
                                        {
                                            FilesBackupWizardVM wizard =
                                                VMContainer.Resolve<FilesBackupWizardVM>();
                                            wizard.OpenDialog();
                                        }, true);
            }
        }

        public ICommand FilesSynchronizationCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    FilesSynchronizationWizardVM wizard =
                        VMContainer.Resolve<FilesSynchronizationWizardVM>();
                    wizard.OpenDialog();
                }, true);
            }
        }

        public ICommand AddNetworkBackupCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    NetworkBackupWizardVM wizard =
                        VMContainer.Resolve<NetworkBackupWizardVM>();
                    wizard.OpenDialog();
                }, true);
            }
        }

        public ICommand AddDatabaseBackupCommand
        {
            get
            {
                return new RelayCommand((param) =>
                                        {
                                            // The action validates first. It returns null when the
                                            // wizard must not open, and in that case nothing is
                                            // shown.
                                            DBBackupWizardActionVM action = VMContainer.Resolve<DBBackupWizardActionVM>();
                                            DBBackupWizardVM wizard = action.ValidateAndGetWindowVM();
                                            if (wizard != null)
                                            {
                                                wizard.OpenDialog();
                                            }
                                        }, true);
            }
        }

        /// <summary>
        /// Cache for EditTaskCommand, filled on first read through LazyInit.
        /// </summary>
        ICommand _editTaskCommand;
        public ICommand EditTaskCommand
        {
            // Built once and cached; the parameter is the row (the view passes it), and a SQL Server
            // row opens its settings window.
            get { return this.LazyInit(ref _editTaskCommand,
                                       () => new RelayCommand((param) =>
                                                                  {
                                                                      if (param is TaskSQLServerVM)
                                                                      {
                                                                          ((TaskSQLServerVM)param).EditTask();
                                                                      }
                                                                  }));}}

        /// <summary>
        /// Cache for RemoveTaskCommand, filled on first read through LazyInit.
        /// </summary>
        ICommand _removeTaskCommand;
        public ICommand RemoveTaskCommand
        {
            get{return this.LazyInit(ref _removeTaskCommand,
                                     () => new RelayCommand((param) =>
                                                                {
                                                                    // The selection is captured here, before the thread
                                                                    // starts, so later clicks in the list do not change
                                                                    // which tasks are removed.
                                                                    IList<TaskBaseVM> selectedTasks = Items
                                                                        .Where(i => i != null && ((IListItem) i).IsSelected)
                                                                        .ToList();

                                                                    if (selectedTasks == null)
                                                                    {
                                                                        return;
                                                                    }

                                                                    // The removal runs on its own thread, and its
                                                                    // exceptions are logged there. An exception left
                                                                    // unhandled on a plain thread would end the process.
                                                                    new Thread(() =>
                                                                                   {
                                                                                       try
                                                                                       {
                                                                                           List<TaskBaseVM> tasksToRemove =
                                                                                               new List<TaskBaseVM>();
                                                                                           foreach (TaskBaseVM task in selectedTasks)
                                                                                           {
                                                                                               // A grouping row that is itself a list contributes
                                                                                               // children rather than itself. For a group with X,
                                                                                               // Y, Z where only Y is selected, only Y is removed;
                                                                                               // with none selected, all of X, Y and Z are removed.
                                                                                               if (task is IListView)
                                                                                               {
                                                                                                   if (
                                                                                                       ((IListView) task)
                                                                                                           .Items.Any(
                                                                                                               (i) =>
                                                                                                               ((IListItem)
                                                                                                                i).IsSelected))
                                                                                                   {
                                                                                                       foreach (
                                                                                                           IListItem listItem
                                                                                                           in ((IListView) task)
                                                                                                               .Items.Where((i)=>((IListItem)i).IsSelected))
                                                                                                       {
                                                                                                           tasksToRemove.
                                                                                                               Add(listItem as
                                                                                                                   TaskBaseVM);
                                                                                                       }
                                                                                                   }
                                                                                                   else
                                                                                                   {
                                                                                                       tasksToRemove.AddRange(((IListView) task)
                                                                                                           .Items);
                                                                                                   }
                                                                                               }
                                                                                               else
                                                                                               {
                                                                                                   // A plain row is removed as it is.
                                                                                                   tasksToRemove.Add(task);
                                                                                               }
                                                                                           }
                                                                                           // All collected tasks go to the service in a single
                                                                                           // call.
                                                                                           _tasksService.RemoveTasks(tasksToRemove);
                                                                                       }
                                                                                       catch (Exception ex)
                                                                                       {
                                                                                           Logger.WriteException(ex);
                                                                                       }
                                                                                   }).Start();
                                                                }));}}
    }
}
