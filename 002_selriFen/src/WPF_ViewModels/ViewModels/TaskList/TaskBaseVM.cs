using System;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;
using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using selriFen.WPF_VIEW.Parts.ListView;

namespace selriFen.WPF_ViewModels.ViewModels.TaskList
{
    /// <summary>
    /// View model of one entry of the task list: a backup task of the service (or, for a group,
    /// only a name). Saving, scheduling and "back up now" go through BackupTasksService.
    /// </summary>
    public abstract class TaskBaseVM : BaseViewModel, IListItem
    {
        private readonly IBackupTask _backupTask;
        private readonly string _name;
        private bool _isSelected;
        private bool _isExpanded;
        private string _type;
        protected IScheduleDescriptor _scheduleDescriptor;

        protected TaskBaseVM(IBackupTask backupTask)
        {
            _backupTask = backupTask;
            _name = backupTask != null ? backupTask.Name : null;
        }

        protected TaskBaseVM(string taskName)
        {
            _name = taskName;
        }

        public event EventHandler<EventArgs> Expanded;

        public event EventHandler<EventArgs> SelectionChanged;

        public IBackupTask BackupTask
        {
            get { return _backupTask; }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Kind of the task as the list shows it.
        /// </summary>
        public string Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        public int ItemIndex { get; set; }

        public virtual string UserFriendlyItemIndex
        {
            get { return (ItemIndex + 1).ToString(); }
        }

        public virtual IScheduleDescriptor CurrentSchedule
        {
            get { return _scheduleDescriptor; }
            set { _scheduleDescriptor = value; }
        }

        public virtual IBardVisualRemotePath VisualRemotePath
        {
            get { return null; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                OnPropertyChanged("IsSelected");
                OnSelectionChanged();
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value)
                {
                    return;
                }
                _isExpanded = value;
                if (value)
                {
                    Expand();
                }
                else
                {
                    Collapse();
                }
                OnPropertyChanged("IsExpanded");
            }
        }

        public virtual void Expand()
        {
            OnExpanded();
        }

        public virtual void Collapse()
        {
        }

        protected void OnExpanded()
        {
            EventHandler<EventArgs> handler = Expanded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected void OnSelectionChanged()
        {
            EventHandler<EventArgs> handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected bool UpdateScheduleTask()
        {
            return BackupTasksService.UpdateScheduleTask(this);
        }

        protected bool BackupNow()
        {
            return BackupTasksService.BackupNow(this);
        }

        protected BackupTasksService BackupTasksService
        {
            get { return ModelContainer.Resolve<BackupTasksService>(); }
        }
    }

    /// <summary>
    /// A task list entry without children.
    /// </summary>
    public abstract class TaskLeaf : TaskBaseVM
    {
        protected TaskLeaf(IBackupTask backupTask) : base(backupTask) { }

        protected TaskLeaf(string taskName) : base(taskName) { }
    }
}
