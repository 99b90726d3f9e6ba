/*
 * Gives the WPF layer one place to read and change backup work: SQL Server database backup tasks,
 * file and folder synchronization roots, and two-way sync tasks, all fetched live from the
 * injected service facade. Inject must run first. It caches the facade's subsystems and builds
 * three visitors (update, reschedule, back up now), which carry out a change when a task's Accept
 * is called with them. Task view models are reduced to their BackupTask before being handed on.
 * The facade's TasksInProgressChanged event is relayed to this service's own subscribers through a
 * MarshaledOperation.
 */
using System;
using System.Windows.Threading; 
using System.Collections.Generic;
using System.Linq;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.TaskScheduler;
using selriFen.WPF_ViewModels.ViewModels.TaskList;
using selriFen.VIEW_MODEL.Workspace.Items;
using Utils;
using Unity;
using ServiceClientCommon;
using selriFen.MODEL.Visitors;

namespace selriFen.WPF_Model.Services
{
    public class BackupTasksService : IBardClient.WPF_Model.ServiceBase
    {
        protected ICollection<ISynchronizationRoot> _filesTasks;
        protected ICollection<IDatabaseBackupTask> _databasesTasks;
        protected ISynchronizationDatabase _synchronizationDatabase;
        protected ISQLServerBackupFeature _serverBackupFeature;
        protected IServiceFacade _serviceFacade;
        protected WPF_Model.Visitors.UpdateTaskVisitor _updateTaskVisitor;
        protected UpdateScheduleTaskVisitor _updateScheduleTaskVisitor;
        protected BackupNowTaskVisitor _backupNowTaskVisitor;
        protected IScheduler _scheduler;
        /// <summary>
        /// Subscribers are held in a ThreadSafeEventWrapper rather than a plain delegate field, so
        /// adding, removing and raising all go through that wrapper.
        /// </summary>
        public event EventHandler<TasksInProgressChangedEventArgs> TasksInProgressChanged
        {
            add { _tasksInProgressChangedEvent.AddHandler(value); }
            remove { _tasksInProgressChangedEvent.RemoveHandler(value); }
        }
        public void OnTasksInProgressChanged(TasksInProgressChangedEventArgs e)
        {
            if (_tasksInProgressChangedEvent != null)
                _tasksInProgressChangedEvent.Raise(this, e);
        }
        private ThreadSafeEventWrapper<TasksInProgressChangedEventArgs> _tasksInProgressChangedEvent
            = new ThreadSafeEventWrapper<TasksInProgressChangedEventArgs>();

        /// <summary>
        /// The Unity container calls this during build-up, and every other member depends on the
        /// fields set here. A second call would subscribe to the facade event again.
        /// </summary>
        [InjectionMethod]
        public void Inject(IServiceFacade serviceFacade)
        {
            _synchronizationDatabase = serviceFacade.SynchronizationDatabase;
            _serverBackupFeature = serviceFacade.SQLServerBackup;
            _serviceFacade = serviceFacade;
            _scheduler = serviceFacade.ScheduleFacade;

            _updateTaskVisitor = new WPF_Model.Visitors.UpdateTaskVisitor();
            _updateScheduleTaskVisitor = new UpdateScheduleTaskVisitor();
            _backupNowTaskVisitor = new BackupNowTaskVisitor();

            // Each visitor gets only the subsystems it uses and keeps its own references to them.
            _updateTaskVisitor.SQLServerBackupFeature = _serverBackupFeature;
            _updateTaskVisitor.SynchronizationDatabase = _synchronizationDatabase;
            _updateTaskVisitor.ServiceFacade = serviceFacade;
            _updateScheduleTaskVisitor.Scheduler = _scheduler;
            _backupNowTaskVisitor.SqlBackupFeature = _serverBackupFeature;
            _backupNowTaskVisitor.BackgroudSynchronization = serviceFacade.BackgroundSynchronization;

            // The handler sits on a separate MarshalByRefObject. If the facade is across a
            // remoting boundary, it then holds a reference to that small object rather than to
            // this service. The handler passes the arguments unchanged to
            // OnTasksInProgressChanged.
            serviceFacade.TaskManagementFacade.TasksInProgressChanged += 
                new MarshaledOperation(this).serviceFacade_TasksInProgressChanged;
        }

        #region PublicProperties

        /// <summary>
        /// Returns true when SQL Server backup is enabled
        /// </summary>
        public bool IsDBBackupEnabled
        {
            get
            {
                return this._serverBackupFeature.Enabled;
            }
        }

        /// <summary>
        /// Provides functionallity backup of SQL Server
        /// </summary>
        public ISQLServerBackupFeature SQLServerBackup
        {
            get 
            {
                return this._serverBackupFeature;
            }
        }

        /// <summary>
        /// Returns existing database backup server task
        /// </summary>
        /// <param name="serverName">Name of SQL Server, for which task is required</param>
        /// <returns>If a task already exists for particular server name, then this function 
        /// returns the existing task. Otherwise returns null</returns>
        public IDatabaseServerTask GetServerTaskByServerName(string serverName)
        {
            return this._serverBackupFeature.BackupConfiguration.GetServerTask(serverName);
        }

        /// <summary>
        /// Database backup tasks
        /// </summary>
        public ICollection<IDatabaseBackupTask> DatabaseBackupTasks
        {
            get
            {
                // When SQL Server backup is disabled, an empty list is returned without asking the
                // backup configuration, so callers can enumerate without checking Enabled. Each
                // read builds a fresh result, and the setter's value is not what the getter
                // returns.
                if (_serverBackupFeature.Enabled)
                    return this._serverBackupFeature.BackupConfiguration.GetAllTasks();

                return new List<IDatabaseBackupTask>();
            }
            set
            {
                _databasesTasks = value;
            }
        }

        /// <summary>
        /// Two-way synchronization tasks
        /// </summary>
        public IEnumerable<ISynchronizationRoot> TwoWaySynchronizationTasks
        {
            get
            {
                return this._synchronizationDatabase.GetTwoWaySynchronizationTasks();
            }
        }

        /// <summary>
        /// Files and folders synchronization tasks
        /// </summary>
        public ICollection<ISynchronizationRoot> FilesSynchronizationTasks
        {
            get 
            {
                return this._synchronizationDatabase.GetRootElements();
            }
        }

        /// <summary>
        /// Files and folders backup tasks
        /// </summary>
        public ICollection<ISynchronizationRoot> FilesBackupTasks
        {
            get 
            {
                // Backup tasks are the root elements whose TwoWaySync flag is off. The list is
                // materialized with ToList, so it does not follow later changes in the database.
                return this._synchronizationDatabase.GetRootElements().Where(r => !r.TwoWaySync).ToList();
            }
            set
            {
                this._filesTasks = value;
            }
        }
        #endregion

        #region Remove Task
        public bool RemoveTasks(List<TaskBaseVM> tasks)
        {
            // Each view model is reduced to its BackupTask, and all of them are removed in one
            // facade call using the current WPF GUI context. The result is true whenever that call
            // returns.
            var allTasks = new List<IBackupTask>();
            foreach (var item in tasks)
            {
                allTasks.Add(item.BackupTask);
            }

            _serviceFacade.TaskManagementFacade.RemoveBackupTasks(allTasks, WpfGuiProvider.CurrentContext);
            return true;
        }
        #endregion

        #region ChangeSchedule 

        public void SetScheduleForSQLServerDatabases(string serverName, long scheduleId)
        {
            // Server names match case-insensitively under the invariant culture, so "SQL01" also
            // picks tasks stored as "sql01". With backup disabled, DatabaseBackupTasks is empty
            // and nothing changes.
            var dbTasksOfServer =
                    from bt in DatabaseBackupTasks
                    where bt.Server.Equals(serverName, StringComparison.InvariantCultureIgnoreCase)
                    select bt;

            foreach (var task in dbTasksOfServer)
            {
                task.ScheduleId = scheduleId;
                // Each task is saved on its own through the update visitor, right after its
                // schedule id is set. The visitor's return value is not collected.
                task.Accept(_updateTaskVisitor);
            }
        }
        #endregion

        #region UpdateTask

        public bool UpdateTask(TaskBaseVM task)
        {
            // A null task is treated as nothing to do and is reported as success.
            if (task == null)
                return true;
            return task.BackupTask.Accept(_updateTaskVisitor);
        }

        #endregion
        #region BackupNow

        public bool BackupNow(TaskBaseVM task)
        {
            if (task == null)
                return true;

            // A SQL Server view model groups several database tasks, so each item's task is backed
            // up in turn and true is returned whatever the visitors report. Any other view model
            // is backed up through its single task, and that visitor's result is returned.
            if (task is TaskSQLServerVM)
            {
                foreach (var item in (task as TaskSQLServerVM).Items)
                {
                    item.BackupTask.Accept(_backupNowTaskVisitor);
                }
                return true;
            }
            else
            {
                return task.BackupTask.Accept(_backupNowTaskVisitor);
            }
        }
        #endregion

        #region UpdateScheduleTask

        public bool UpdateScheduleTask(TaskBaseVM task)
        {
            if (task == null)
                return true;
            // Only the schedule side of the task is pushed, through the visitor that holds the
            // scheduler.
            return task.BackupTask.Accept(_updateScheduleTaskVisitor);
        }

        #endregion

    }

    /// <summary>
    /// Holds the service it forwards to; a new instance is made on each Inject call.
    /// </summary>
    public class MarshaledOperation : MarshalByRefObject
    {
        BackupTasksService _eventToRun = null;
        public MarshaledOperation(BackupTasksService eventToRun)
        {
            _eventToRun = eventToRun;
        }
        public void serviceFacade_TasksInProgressChanged(object sender, TasksInProgressChangedEventArgs e)
        {
            _eventToRun.OnTasksInProgressChanged(e);
        }
    }
}
