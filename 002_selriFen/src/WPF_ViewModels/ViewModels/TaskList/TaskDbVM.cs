/*
 * Presents a single database backup task in the task list, exposing its server, database, schedule
 * and remote target, together with commands for details, immediate backup and SQL restore. The
 * constructor reads the task as an IDatabaseBackupTask and looks up its schedule among the
 * supplied descriptors. Assigning CurrentSchedule, including during construction, writes the
 * chosen profile id back into the task and calls UpdateScheduleTask. The expanded state is kept in
 * ShowOptions, which Expand toggles and Collapse clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_VIEW.Parts.ListView;
using JalraNia.DataElements;
using selriFen.WPF_Model;
using selriFen.Infrastructure;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using selriFen.MODEL.Helpers;
using Utils.Helpers;

namespace selriFen.WPF_ViewModels.ViewModels.TaskList
{
    public class TaskDbVM : TaskLeaf
    {
        private string _serverItemFriendlyIndex;
        private ICommand _showDetailedInfoCommand;

        private string _server;
        private string _database;
        private string _login;
        private ICommand _restoreCommand;
        private ICommand _forceDBBackupCommand;
        private bool _showOptions;

        public TaskDbVM(IBackupTask task, 
            IList<IScheduleDescriptor> dbSchedules, 
            WPF_VIEW.Parts.ListView.IListView list,
            string login) : base(task)
        {
            var dbBackupTask = task as IDatabaseBackupTask;
            _server = dbBackupTask.Server;
            _database = dbBackupTask.DatabaseName;
            _login = login;
            // First throws InvalidOperationException when no descriptor has the task's ScheduleId,
            // so dbSchedules must contain a matching profile.
            CurrentSchedule = dbSchedules.Where(x => x.ProfileId == dbBackupTask.ScheduleId).First();

            Type = Language.Resource.CTP_TaskTypeDatabase;
        }

        /// <summary>
        /// Write-only; the value is used only as a prefix in UserFriendlyItemIndex.
        /// </summary>
        public string ServerItemFriendlyIndex
        {
            set { _serverItemFriendlyIndex = value; }
        }

        public override IScheduleDescriptor CurrentSchedule
        {
            get { return _scheduleDescriptor; }
            // A new descriptor is applied to the task immediately rather than being stored only
            // for display.
            set
            {
                _scheduleDescriptor = value;
                UpdateSchedule();
            }
        }

        public ICommand ShowDetailedInfoCommand
        {
            // Each command is created on first access and cached; its can-execute predicate always
            // returns true.
            get { return _showDetailedInfoCommand ?? (_showDetailedInfoCommand = new RelayCommand(param => VMContainer.Resolve<PropertiesVM>().Open(BackupTask), param => true)); }
        }
        public ICommand ForceDBBackupCommand
        {
            get
            {
                return _forceDBBackupCommand ?? (_forceDBBackupCommand = new RelayCommand(param => BackupNow(), param => true));
            }
        }
        public ICommand RestoreCommand
        {
            // The restore receives the machine SID and the server, database and login that were
            // captured in the constructor.
            get { return _restoreCommand ?? (_restoreCommand = new RelayCommand(param => AppStarter.ShowSQLRecovery(WindowsPrincipalHelper.MachineSid, _server, _database, _login), param => true)); }
        }

        private void UpdateSchedule()
        {
            // Nothing is written unless both the task and the descriptor are present.
            if (BackupTask != null && _scheduleDescriptor != null)
            {
                ((IDatabaseBackupTask)BackupTask).ScheduleId = _scheduleDescriptor.ProfileId;
                UpdateScheduleTask();
            }
        }

        public override IBardVisualRemotePath VisualRemotePath
        {
            get { return (BackupTask as IDatabaseBackupTask).TargetRemotePath; }
        }

        public override string UserFriendlyItemIndex
        {
            // Plain string concatenation: a prefix "1." and a base index "4" give "1.4"; an unset
            // prefix adds nothing.
            get { return _serverItemFriendlyIndex + base.UserFriendlyItemIndex; }
        }

        public bool ShowOptions 
        { 
            get {return _showOptions; }
            set { 
                _showOptions = value; 
                // OnExpanded runs only when the options are opened, and it runs before listeners
                // are notified.
                if(value) OnExpanded();
                OnPropertyChanged("ShowOptions");
            }
        }

        public override void Expand()
        {
            // Toggles, so a second Expand call closes the options again.
            ShowOptions = !ShowOptions;
        }

        public override void Collapse()
        {
            ShowOptions = false;
        }
    }
}
