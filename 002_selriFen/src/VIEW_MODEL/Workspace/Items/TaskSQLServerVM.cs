/*
 * View model for a SQL Server backup task, shown as a tree node whose children are the server's
 * database tasks. It exposes the task's settings to the configuration window and writes most of
 * them straight onto the IDatabaseServerTask. The chosen schedule, update schedule and filter are
 * held here until Save copies their ids onto the task, writes the login to the credentials store
 * and hands the node to BackupTasksService. Event handlers wired in the constructor keep selection
 * consistent in both directions: selecting a database selects the server, and deselecting the
 * server clears its databases.
 */
using IBardClient.WPF_Model;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.TaskScheduler;
using selriFen.Infrastructure;
using selriFen.VIEW_MODEL.Windows;
using selriFen.WPF_Model;
using selriFen.WPF_Model.ObjectLists;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.TaskList;
using selriFen.WPF_VIEW.Parts.ListView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using RalvoRix.Paths;

namespace selriFen.VIEW_MODEL.Workspace.Items
{
   internal class TaskSQLServerVM : TaskNode
   {
      private readonly SchedulesService _schedulesService;
      private readonly FiltersService _filtersService;
      private IList<IListItem> _selectedTasks;
      private readonly ICredentialsStore _credentialsStore;
      private IList<IScheduleDescriptor> _dbSchedules;
      private IScheduleDescriptor _updateScheduleDescriptor;
      private FilterData _filterData;

      /// <summary>
      /// The task must be an IDatabaseServerTask. dbSchedules must hold descriptors whose ProfileId
      /// matches its ScheduleId and its UpdateScheduleId, and the filter service must hold a filter
      /// matching UpdateFilterId; otherwise First throws InvalidOperationException. Each database
      /// view model is subscribed to before it is added, so its later expand and selection events
      /// reach this node.
      /// </summary>
      public TaskSQLServerVM(IBackupTask task, FiltersService filtersService,
         SchedulesService schedulesService, List<TaskDbVM> tasks, IList<IScheduleDescriptor> dbSchedules, IListView list, ICredentialsStore credentialsStore)
         : base(task)
      {

         _schedulesService = schedulesService;
         _filtersService = filtersService;
         _dbSchedules = dbSchedules;
         CurrentSchedule = _dbSchedules.Where(x => x.ProfileId == ((IDatabaseServerTask)task).ScheduleId).First();
         _updateScheduleDescriptor = _dbSchedules.Where(x => x.ProfileId == ((IDatabaseServerTask)task).UpdateScheduleId).First();
         _filterData = _filtersService.FilterDatas
             .Where(x => x.ProfileId == ((IDatabaseServerTask)task).UpdateFilterId).First();

         var innerTasksCollection = new TaskBaseVMsList();

         SelectionChanged +=
             new EventHandler<EventArgs>(TaskSQLServerVM_SelectionChanged);

         foreach (var innerTask in tasks)
         {
            innerTask.Expanded += new EventHandler<EventArgs>(innerTask_Expanded);
            innerTask.SelectionChanged += new EventHandler<EventArgs>(innerTask_SelectionChanged);

            innerTasksCollection.Add(innerTask);
            Items.Add(innerTask);
         }
         Items = innerTasksCollection;
         Type = Language.Resource.Databases;

         _credentialsStore = credentialsStore;
      }

      /// <summary>
      /// Only a newly selected database selects the server; a database losing its selection leaves
      /// the server as it is.
      /// </summary>
      void innerTask_SelectionChanged(object sender, EventArgs e)
      {
         if (((TaskDbVM)sender).IsSelected)
         {
            IsSelected = true;
         }
      }

      /// <summary>
      /// When the server node loses its selection, its databases are deselected and collapsed
      /// through DeselectContent.
      /// </summary>
      void TaskSQLServerVM_SelectionChanged(object sender, EventArgs e)
      {
         if (!IsSelected)
         {
            DeselectContent();
         }
      }

      /// <summary>
      /// Expanding one database deselects all its siblings, so at most one child stays selected
      /// after an expand. Every item in Items must be a TaskDbVM, or the cast throws.
      /// </summary>
      void innerTask_Expanded(object sender, EventArgs e)
      {
         foreach (TaskDbVM vm in Items)
         {
            if (vm != sender)
            {
               vm.IsSelected = false;
            }
         }
      }

      /// <summary>
      /// Выбранные задачи (отображаются деяния)
      /// </summary>
      public IList<IListItem> SelectedTasks
      {
         get
         {
            return _selectedTasks;
         }
         set
         {
            _selectedTasks = value;

            // Each item is marked selected only if it is in the new list; a null list deselects
            // all of them.
            foreach (IListItem item in Items)
            {
               item.IsSelected = value != null && _selectedTasks.Contains(item);
            }

            OnPropertyChanged("SelectedTasks");
            // IsTaskSelected is derived from the list, so it is announced along with it.
            OnPropertyChanged("IsTaskSelected");
         }
      }


      /// <summary>
      /// Расписания для SQlServer
      /// </summary>
      public IList<IScheduleDescriptor> SQLServerSchedules
      {
         get
         {
            return _schedulesService.SQLServersScheduleDatas;
         }
      }

      /// <summary>
      /// Расписания для SQlDB
      /// </summary>
      public IList<IScheduleDescriptor> DatabasesSchedules
      {
         get { return _dbSchedules; }
      }

      /// <summary>
      /// Backed by the base class's _scheduleDescriptor. Setting it does not touch the task until
      /// UpdateSchedule runs during Save.
      /// </summary>
      public override IScheduleDescriptor CurrentSchedule
      {
         get { return _scheduleDescriptor; }
         set { _scheduleDescriptor = value; }
      }

      public FilterDatasList FilesFilters
      {
         get { return _filtersService.FilterDatas; }
      }

      /// <summary>
      /// This and CurrentUpdateSchedule are only held here; Save writes their ProfileIds to the
      /// task's UpdateFilterId and UpdateScheduleId.
      /// </summary>
      public FilterData CurrentFilter
      {
         get { return _filterData; }
         set { _filterData = value; }
      }

      public IScheduleDescriptor CurrentUpdateSchedule
      {
         get { return _updateScheduleDescriptor; }
         set { _updateScheduleDescriptor = value; }
      }

      public bool AutoAddDatabases
      {
         get
         {
            return ((IDatabaseServerTask)BackupTask).AutoAddDBs;
         }
         set
         {
            ((IDatabaseServerTask)BackupTask).AutoAddDBs = value;
         }
      }

      /// <summary>
      /// Обновляет выбранное в задаче расписание
      /// </summary>
      private void UpdateSchedule()
      {
         // Needs both a task and a chosen schedule; without either, neither the id nor the
         // schedule task is updated.
         if (BackupTask != null && _scheduleDescriptor != null)
         {
            ((IDatabaseServerTask)BackupTask).ScheduleId =
               _scheduleDescriptor.ProfileId;
            UpdateScheduleTask();
         }
      }

      #region Properties

      /// <summary>
      /// Путь для хранения
      /// </summary>
      public string IBardPath
      {
         get { return ((IDatabaseServerTask)BackupTask).TargetRemotePath.ToString(); }
         // The text is wrapped with IBardVisualRemotePath.Wrap before it is stored on the task,
         // and is read back through the path's ToString.
         set { ((IDatabaseServerTask)BackupTask).TargetRemotePath = IBardVisualRemotePath.Wrap(value); }
      }

      /// <summary>
      /// Тип аутентификации в SQL Server
      /// </summary>
      public AuthenticationType AuthenticationType
      {
         get
         {
            return ((IDatabaseServerTask)BackupTask).AuthenticationType;
         }
         set
         {
            ((IDatabaseServerTask)BackupTask).AuthenticationType = value;
         }
      }

      /// <summary>
      /// Логин
      /// </summary>
      public string Login
      {
         get
         {
            return ((IDatabaseServerTask)BackupTask).Login;
         }
         set
         {
            ((IDatabaseServerTask)BackupTask).Login = value;
         }
      }

      /// <summary>
      /// Пароль
      /// </summary>
      public string Password
      {
         get
         {
            return ((IDatabaseServerTask)BackupTask).Password;
         }
         set
         {
            ((IDatabaseServerTask)BackupTask).Password = value;
         }
      }

      /// <summary>
      /// Количество инкрементальных копий
      /// </summary>
      public uint MaxIncrementalBackupsAmount
      {
         get
         {
            return ((IDatabaseServerTask)BackupTask).MaxIncrementalBackupsAmount;
         }
         set
         {
            ((IDatabaseServerTask)BackupTask).MaxIncrementalBackupsAmount = value;
            OnPropertyChanged("MaxIncrementalBackupsAmount");
         }
      }

      /// <summary>
      /// Состояние сжатия
      /// </summary>
      public bool Compression
      {
         get
         {
            return ((IDatabaseServerTask)BackupTask).Compression;
         }
         set
         {
            ((IDatabaseServerTask)BackupTask).Compression = value;
            OnPropertyChanged("Compression");
         }
      }

      /// <summary>
      /// Максимальное количество копий на сервере
      /// </summary>
      public uint MaxBackupsOnServer
      {
         get
         {
            return ((IDatabaseServerTask)BackupTask).MaxBackupsOnServer;
         }
         set
         {
            ((IDatabaseServerTask)BackupTask).MaxBackupsOnServer = value;
            OnPropertyChanged("MaxBackupsOnServer");
         }
      }

      /// <summary>
      /// Состояние шифрования
      /// </summary>
      public JalraNia.FunctionalSubsystems.Crypt.EncryptionType EncryptionType
      {
         get
         {
            // Only two states are shown: an Encrypted value of 0 reads as None and any other value
            // as Aes256, so a stored 2 shows as Aes256.
            return ((IDatabaseServerTask)BackupTask).Encrypted == 0 ?
            JalraNia.FunctionalSubsystems.Crypt.EncryptionType.None : JalraNia.FunctionalSubsystems.Crypt.EncryptionType.Aes256;
         }
         // Aes256 stores 1, and every other value stores 0.
         set
         {
            ((IDatabaseServerTask)BackupTask).Encrypted = value == JalraNia.FunctionalSubsystems.Crypt.EncryptionType.Aes256 ? 1 : 0;
         }
      }


      public bool IsTaskSelected
      {
         get
         {
            // False for both a null and an empty selection.
            return _selectedTasks != null && _selectedTasks.Count > 0;
         }
      }

      private Boolean _showContent;
      private bool _showOptions;

      public bool ShowOptions
      {
         get
         {
            return _showOptions;
         }
         set
         {
            _showOptions = value;

            // Opening the options calls the base OnExpanded before the change is announced;
            // closing them does not.
            if (value)
            {
               OnExpanded();
            }

            OnPropertyChanged("ShowOptions");
         }
      }

      public bool ShowContent
      {
         get
         {
            return _showContent;
         }
         set
         {
            _showContent = value;

            if (value)
            {
               OnExpanded();
            }

            OnPropertyChanged("ShowContent");
         }
      }

      #endregion

      /// <summary>
      /// Besides being deselected, each selected database is collapsed; unselected ones keep their
      /// expanded state.
      /// </summary>
      public override void DeselectContent()
      {
         foreach (TaskDbVM task in Items.Where(task => task.IsSelected))
         {
            task.IsSelected = false;
            task.IsExpanded = false;
         }
      }

      /// <summary>
      /// Each call flips the database list between shown and hidden.
      /// </summary>
      public override void Expand()
      {
         ShowContent = !ShowContent;
      }

      /// <summary>
      /// Hides both the options and the databases; neither setter calls OnExpanded, since both
      /// values are false.
      /// </summary>
      public override void Collapse()
      {
         ShowOptions = false;
         ShowContent = false;
      }

      internal void EditTask()
      {
         // The login is kept in the credentials store (see Save), so the window starts from the
         // stored one, and an OK that leaves it alone saves it unchanged.
         var serverTask = (IDatabaseServerTask)BackupTask;
         // When the task has no credentials id, or the stored entry is not OrdinaryCredentials,
         // Login and Password keep what the task already holds.
         var stored = serverTask.CredentialsId.HasValue ? _credentialsStore.TryFindCredentials((int)serverTask.CredentialsId.Value) as OrdinaryCredentials : null;
         if (stored != null)
         {
            Login = stored.User;
            Password = stored.Password;
         }
         // The window receives this view model and edits the task through its properties.
         var window = VMContainer.Resolve<ConfigureSQLServerWindowVM>();
         window.SQLServerVM = this;
         window.Open();
      }

      private ICommand _forceServerBackupCommand;


      public ICommand ForceServerBackupCommand
      {
         get
         {
            // Created on first use and then reused; it can always run, and it calls the base
            // BackupNow.
            return _forceServerBackupCommand ?? (_forceServerBackupCommand =
             new RelayCommand(param => BackupNow(), param => true));
         }
      }

      internal void Save()
      {
         // The schedule, update schedule and filter ids are copied onto the task before the login
         // is handled and before BackupTasksService.UpdateTask receives the node.
         UpdateSchedule();
         UpdateScheduleTask();
         var serverTask = (IDatabaseServerTask)BackupTask;

         serverTask.UpdateFilterId = _filterData.ProfileId;
         serverTask.UpdateScheduleId = _updateScheduleDescriptor.ProfileId;

         if (AuthenticationType == AuthenticationType.SQLServer)
         {
            if (serverTask.CredentialsId.HasValue)
            {
               // Updates the stored entry in place under the same id; the cast assumes the entry
               // is OrdinaryCredentials.
               // OrdinaryCredentials is immutable: the stored entry is replaced under the same id.
               var credentinals = new OrdinaryCredentials(Login, Password);

               _credentialsStore.SaveCredential(credentinals, (int)serverTask.CredentialsId.Value);
            }
            else
            {
               var credentinals = new OrdinaryCredentials(Login, Password);

               // A new entry is saved and its returned id is kept on the task, so the next Save
               // updates that entry in place.
               serverTask.CredentialsId = _credentialsStore.SaveCredential(credentinals);
            }

            // Each database's backup logs in with an entry of its own (the wizard saved one per
            // database), so those entries take the new login too.
            var login = new OrdinaryCredentials(Login, Password);
            foreach (TaskDbVM vm in Items)
            {
               var databaseTask = (IDatabaseBackupTask)vm.BackupTask;
               // Databases without a credentials id are left alone, and one sharing the server's
               // id is skipped because that entry was already written above. Every child's task
               // must be an IDatabaseBackupTask for the cast to succeed.
               if (databaseTask.CredentialsId.HasValue && databaseTask.CredentialsId != serverTask.CredentialsId)
               {
                  _credentialsStore.SaveCredential(login, (int)databaseTask.CredentialsId.Value);
               }
            }
         }
         else
         {
            // With any other authentication type, the stored entry is deleted and the id cleared,
            // so no login for this server remains in the store.
            if (serverTask.CredentialsId.HasValue)
            {
               _credentialsStore.DeleteCredentials((int)serverTask.CredentialsId);
               serverTask.CredentialsId = null;
            }
         }

         // Runs after all task fields and credentials are set, so the service receives the
         // finished task.
         BackupTasksService.UpdateTask(this);
      }

   }
}
