/*
 * Manages SQL Server database backup tasks. It keeps their settings in a local configuration,
 * registers each backup on the remote server through single-action sessions, and records
 * crash-recovery info around operations that take several steps. Initialize must run once to build
 * and store every collaborator. Until it has run, the internal change methods throw
 * InvalidOperationException. Configuration and remote changes are serialized on one lock through
 * GlobalChange, LocalChange and ExternalChange. A separate lock guards a dictionary of
 * per-database operation locks, keyed by server and database, and each entry is removed when the
 * handle that AccuireDatabaseOperationLock returned is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.Remoting.Lifetime;
using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;
using CymeVel.SQLServerDatabaseBackup.CrashRecovery.Infos;
using CymeVel.SQLServerDatabaseBackup.Exceptions;
using CymeVel.SQLServerDatabaseBackup.Remote;
using JalraNia;
using JalraNia.CrashRecovery;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Remove;
using JalraNia.RemoteCommunication.RSync;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using JalraNia.TaskScheduler;
using DatabaseCommonTools;
using LorvaRex;
using LorvaRex.TransferTasksResore;
using RalvoRix;
using Utils;



namespace CymeVel.SQLServerDatabaseBackup
{
  public class SQLServerBackupFeature : MarshalByRefObject, ISQLServerBackupFeature, IDisposable
  {
    /// <summary>
    /// Serializes every change made through GlobalChange, LocalChange and ExternalChange, so local
    /// configuration updates and remote actions never run at the same time on one instance.
    /// </summary>
    private object _lock = new object();
    /// <summary>
    /// Guards only synchronizationLocks. Because it is separate from _lock, taking or releasing a
    /// database operation lock never waits for a configuration change that is running.
    /// </summary>
    private object _lockChanges = new object(); 
    
    /// <summary>
    /// Set from the sid argument of Initialize and sent as the user id when a new database backup
    /// is set up on the server.
    /// </summary>
    private string myUserId;
    /// <summary>
    /// Set as the last step of Initialize's change delegate. Initialize checks it to reject a
    /// second call, and the internal change methods check it before touching collaborators.
    /// </summary>
    private bool isInitialized;

    /// <summary>
    /// Passed to DatabaseBackupChronServant in Initialize as the interval between its backup
    /// checks.
    /// </summary>
    public readonly TimeSpan IntervalBetweenBackupChecks = TimeSpan.FromMinutes(90);

    /// <summary>
    /// Stores only the enabled flag and clears the collaborators. If enabled is false, GlobalChange
    /// skips Initialize's assignment delegate, so the object stays uninitialized and its
    /// collaborators stay null.
    /// </summary>
    public SQLServerBackupFeature(bool enabled)
    {
      SetEnabled(enabled);
      SetBackupConfiguration(null);
      SetBackgroundTask(null);
      SetTasksFactory(null);
    }

    /// <summary>
    /// Created in Initialize and null before that. Both SynchronizeNow overloads forward to it, so
    /// they need Initialize to have run.
    /// </summary>
    private DatabaseBackupChronServant backgroundTask;
    public DatabaseBackupChronServant BackgroundTask
    {
      get { return backgroundTask; }
    }
    private void SetBackgroundTask(DatabaseBackupChronServant value)
    {
      backgroundTask = value;
    }

    /// <summary>
    /// Null until Initialize; Dispose checks for that. Most task methods read server-level settings
    /// from it through GetServerTask.
    /// </summary>
    private IDatabaseBackupConfiguration backupConfiguration;
    public IDatabaseBackupConfiguration BackupConfiguration
    {
      get
      {
        return backupConfiguration;
      }
    }
    private void SetBackupConfiguration(IDatabaseBackupConfiguration value)
    {
      backupConfiguration = value;
    }

    private IDatabaseBackupConfiguration oldBackupConfiguration;
    public IDatabaseBackupConfiguration OldBackupConfiguration
    {
      get { return oldBackupConfiguration; }
    }
    private void SetOldBackupConfiguration(IDatabaseBackupConfiguration value)
    {
      oldBackupConfiguration = value;
    }

    private ISQLServerInfo sqlServerInfo;
    public ISQLServerInfo SQLServerInfo
    {
      get
      {
        return sqlServerInfo;
      }
    }
    private void SetSQLServerInfo(ISQLServerInfo value)
    {
      sqlServerInfo = value;
    }

    /// <summary>
    /// Maps "server$database" keys to the handle returned for that pair. A key is present only
    /// while an operation on that database holds the lock.
    /// </summary>
    private Dictionary<string, object> synchronizationLocks = new Dictionary<string, object>();

    private IDatabaseBackupTransferTasksFactory tasksFactory;
    public IDatabaseBackupTransferTasksFactory TasksFactory
    {
      get
      {
        return tasksFactory;
      }
    }
    private void SetTasksFactory(IDatabaseBackupTransferTasksFactory value)
    {
      tasksFactory = value;
    }

    private IUserQueriesFacade userQueriesFacade;
    public IUserQueriesFacade UserQueriesFacade
    {
      get { return userQueriesFacade; }
    }
    private void SetUserQueriesFacade(IUserQueriesFacade value)
    {
      userQueriesFacade = value;
    }

    private IActionsAbstractFactory actionsFactory;
    public IActionsAbstractFactory ActionsFactory
    {
      get { return actionsFactory; }
    }
    private void SetActionsFactory(IActionsAbstractFactory value)
    {
      actionsFactory = value;
    }

    private ProfileConfiguration profileConfiguration;
    public ProfileConfiguration ProfileConfiguration
    {
      get { return profileConfiguration; }
    }
    private void SetProfileConfiguration(ProfileConfiguration value)
    {
      profileConfiguration = value;
    }

    private bool isEnabled;
    public bool Enabled
    {
      get { return isEnabled; }
    }
    private void SetEnabled(bool value)
    {
      isEnabled = value;
    }

    private ILoggedUserContext loggedUserContext;
    public ILoggedUserContext LoggedUserContext
    {
      get
      {
        return loggedUserContext;
      }
    }
    private void SetLoggedUserContext(ILoggedUserContext value)
    {
      loggedUserContext = value;
    }
    
    /// <summary>
    /// Built in Initialize. The remote methods in this class read the field directly and do not
    /// call the getter.
    /// </summary>
    private IDBBackupRemoteActionsFactory remoteActionsFactory;
    private IDBBackupRemoteActionsFactory GetRemoteActionsFactory()
    {
      return remoteActionsFactory;
    }
    private void SetRemoteActionsFactory(IDBBackupRemoteActionsFactory value)
    {
      remoteActionsFactory = value;
    }

    /// <summary>
    /// Each remote action opens its own single-action session from this connector and disposes it
    /// with using, so no session is held across calls.
    /// </summary>
    private IRSyncConnector connector;
    private IRSyncConnector GetConnector()
    {
      return connector;
    }
    private void SetConnector(IRSyncConnector value)
    {
      connector = value;
    }

    private ICrashRecoveryManager crashRecoveryManager;
    private ICrashRecoveryManager GetCrashRecoveryManager()
    {
      return crashRecoveryManager;
    }
    private void SetCrashRecoveryManager(ICrashRecoveryManager value)
    {
      crashRecoveryManager = value;
    }

    private ISynchronizationDatabase synchronizationDatabase;
    private ISynchronizationDatabase GetSynchronizationDatabase()
    {
      return synchronizationDatabase;
    }
    private void SetSynchronizationDatabase(ISynchronizationDatabase value)
    {
      synchronizationDatabase = value;
    }

    private IScheduler scheduler;
    private IScheduler GetScheduler()
    {
      return scheduler;
    }
    private void SetScheduler(IScheduler value)
    {
      scheduler = value;
    }

    private ICredentialsStore credentialsStore;
    private ICredentialsStore GetCredentialsStore()
    {
      return credentialsStore;
    }
    private void SetCredentialsStore(ICredentialsStore value)
    {
      credentialsStore = value;
    }

    /// <summary>
    /// Sets LoggedUserContext before taking the lock, because the remote actions factory and the
    /// tasks factory created inside the delegate read it. The before-locking delegate runs under
    /// _lock and throws on a repeat call. The order of the setters matters: the remote actions
    /// factory must exist before the tasks factory, which reads it, and the background task needs
    /// both the configuration and the tasks factory.
    /// </summary>
    public void Initialize(LocalDatabaseCreationHandle databaseCreationHandle, ISQLiteConnectionProvider connectionProvider,
      LocalDatabaseCreationHandle oldDatabaseCreationHandle, ITransferTasksManager tasksManager, IActionsAbstractFactory actionsFactory
      , InternetConnectionChronServant retryManager, IUserQueriesFacade userQueriesFacade, ISynchronizationDatabase synchronizationDatabase, IStreamDecoratorProviderFactory streamDecoratorFactory, ISynchronizationDatabaseHandlesManager synchronizationHandlesManager
      , IGuiDispatcher guiProvider, IRSyncConnector connector, ICrashRecoveryManager crashRecoveryManager, IPackageCompressionFeature compressionFeature
      , IScheduler scheduler, ProfileConfiguration profileConfiguration
      , string sid, IUploadTasksStatistics statistics, ISourceAccessManager accessManager, ICredentialsStore credentialsStore
      , ILoggedUserContext loggedUserContext)
    {
      SetLoggedUserContext(loggedUserContext);
      this.GlobalChange(delegate
      {
        if (isInitialized)
          throw new InvalidOperationException("Ten obiekt został już zainicjalizowany.");
      }, delegate
      {
        this.myUserId = sid;
        this.SetUserQueriesFacade(userQueriesFacade);
        this.SetCrashRecoveryManager(crashRecoveryManager);
        this.SetSynchronizationDatabase(synchronizationDatabase);
        this.SetScheduler(scheduler);
        this.SetConnector(connector);
        this.SetBackupConfiguration(new DatabaseBackupConfiguration(databaseCreationHandle, connectionProvider, credentialsStore, synchronizationDatabase));
        // The older configuration gets its own SQLite connection provider, opened on the old
        // handle's database path, separate from the provider used for the current configuration.
        this.SetOldBackupConfiguration(new DatabaseBackupConfigurationV3(oldDatabaseCreationHandle, new SQLiteConnectionProvider(oldDatabaseCreationHandle.PathToDatabase)));
        this.SetSQLServerInfo(new SQLServerInfo());
        this.SetActionsFactory(actionsFactory);
        this.SetProfileConfiguration(profileConfiguration);
        this.SetRemoteActionsFactory(new DBBackupRemoteActionsFactory(this.LoggedUserContext, streamDecoratorFactory, compressionFeature));
        // Passes this instance so the tasks it creates can call back into the feature.
        this.SetTasksFactory(new DatabaseBackupTransferTaskFactory(retryManager, userQueriesFacade, synchronizationDatabase, this.GetRemoteActionsFactory(), actionsFactory, synchronizationHandlesManager, guiProvider, this, statistics, this.LoggedUserContext));
        this.SetBackgroundTask(new DatabaseBackupChronServant(this.BackupConfiguration, tasksManager, this.TasksFactory, guiProvider, IntervalBetweenBackupChecks, new DatabaseBackupPerformer(guiProvider, profileConfiguration, credentialsStore), this, statistics, accessManager));
        this.SetCredentialsStore(credentialsStore);
        this.isInitialized = true;
      },
      null);
    }

    /// <summary>
    /// Returns the names of files that crash recovery still lists for a backup task's temporary
    /// folder. The folder is built as ProfileConfiguration.TemporaryPath combined with the task's
    /// TemporaryLocalPath. Only recovery infos whose exact type is
    /// DatabaseBackupUploadTransferTaskRecoveryInfo count, so subclasses are skipped. A file is
    /// included when its parent folder equals that path.
    /// </summary>
    public List<string> GetDBBackupFilesFromCrashRecovery(IDatabaseBackupTask backupTask)
    {
      var filesList = new List<string>();
      var localBackupPath = CymeVelLocalPath.Wrap(Path.Combine(ProfileConfiguration.TemporaryPath, backupTask.TemporaryLocalPath));
      // The info collection is read through the concrete CrashRecovery.CrashRecoveryManager type,
      // so the manager passed to Initialize must be that class.
      foreach (var recoveryInfo in (GetCrashRecoveryManager() as global::CrashRecovery.CrashRecoveryManager).GetInfoCollection())
      {
        if (recoveryInfo.Key.GetType() == typeof(DatabaseBackupUploadTransferTaskRecoveryInfo))
        {
          var transferInfo = recoveryInfo.Key as TransferTaskRecoveryInfo;
          if (transferInfo.LocalPath.GetParent() == localBackupPath)
            filesList.Add(transferInfo.LocalPath.GetFileName());
        }
      }
      return filesList;
    }
    /// <summary>
    /// Lists the databases on a server and adds a backup task for each one that has no task yet and
    /// passes the filter. If connecting to the server fails, the error is logged and nothing is
    /// added. Example: the server has A, B and C, a task exists for B, and the filter allows only A
    /// and B; then only A is added.
    /// </summary>
    public void AddNewDatabasesBackups(string server, IFileFilter filter, GuiProviderContext guiCtx)
    {
      OrdinaryCredentials credentials = null;
      ICollection<DatabaseEntry> databases;
      try
      {
        // For SQL Server login, the credentials are chosen in this order: credentials stored under
        // the server task's CredentialsId, then the server task's own Login and Password, and
        // finally a call without credentials. Any other authentication type always calls without
        // credentials.
        if (BackupConfiguration.GetServerTask(server).AuthenticationType == JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.SQLServerLogin)
        {
          if (BackupConfiguration.GetServerTask(server).CredentialsId != null)
          {
            // The stored credential is cast directly to OrdinaryCredentials, so a stored
            // credential of another type throws InvalidCastException. That exception is not caught
            // here; only ServerConectionFailedException is.
            credentials =  (OrdinaryCredentials)(GetCredentialsStore().TryFindCredentials((int)BackupConfiguration.GetServerTask(server).CredentialsId));
          }
          if (credentials != null)
          {
            databases = SQLServerInfo.GetDatabases(server, credentials.User, credentials.Password);
          }
          else if (BackupConfiguration.GetServerTask(server).Login != null)
          {
            databases = SQLServerInfo.GetDatabases(server, BackupConfiguration.GetServerTask(server).Login, BackupConfiguration.GetServerTask(server).Password);
          }
          else
          {
            databases = SQLServerInfo.GetDatabases(server);
          }
        }
        else
        {
          databases = SQLServerInfo.GetDatabases(server);
        }
      }
      catch (ServerConectionFailedException ex)
      {
        Utils.Logger.WriteException(LoggedUserContext, ex);
        return;
      }

      var serverBackups = BackupConfiguration.GetAllTasksFromServer(server);

      // Copies the server task's settings into the parameters shared by every database added in
      // this call. The stored Encrypted integer becomes true only when it equals 1.
      var parameters = new NewDBBackupParams(server
                                              , BackupConfiguration.GetServerTask(server).MaxBackupsOnServer
                                                , BackupConfiguration.GetServerTask(server).AuthenticationType
                                                  , BackupConfiguration.GetServerTask(server).Login
                                                    , BackupConfiguration.GetServerTask(server).Password
                                                      , BackupConfiguration.GetServerTask(server).TargetRemotePath
                                                        , 0
                                                          , BackupConfiguration.GetServerTask(server).MaxIncrementalBackupsAmount
                                                            , BackupConfiguration.GetServerTask(server).Compression
                                                              , BackupConfiguration.GetServerTask(server).Encrypted == 1
                                                                , BackupConfiguration.GetServerTask(server).CredentialsId
                                              );
      foreach (var serverBackup in serverBackups)
      {
        // Drops databases that already have a task. Single throws if the server returns two
        // entries with the same name. Removal changes the databases collection while the loop
        // walks serverBackups, so no enumeration is disturbed.
        if (databases.Any(d => d.DatabaseName == serverBackup.DatabaseName))
        {
          var database = databases.Single(d => d.DatabaseName == serverBackup.DatabaseName);
          databases.Remove(database);
        }
      }

      foreach (var databaseEntry in databases)
      {
        // The filter runs only on databases left after the removal. A failure adding one database
        // is logged and the loop continues with the next one.
        if (filter.Allow(databaseEntry.DatabaseName))
        {
          try {
            AddNewDatabaseBackupTask(databaseEntry.DatabaseName, parameters, guiCtx);
          }
          catch (Exception ex) {
            Utils.Logger.WriteException(LoggedUserContext, ex);
          }
        }
      }
    }

    #region Metody zarządzające zadaniami backupu bazy danych

    // Bezpośrednie zapisywanie zadania backupu w lokalnej bazie danych
    internal IDatabaseBackupTask AddBackupTask(IDatabaseBackupTask task, uint maxBackupsOnServer)
    {
      // Under _lock, returns the task already stored for the same server and database if one
      // exists, and adds the given task only otherwise, so duplicates are never stored. Failures
      // while adding are wrapped in SQLServerBackupException. When the feature is disabled, the
      // delegate does not run and null is returned.
      IDatabaseBackupTask result = null;
      this.LocalChange(
        delegate
        {
          if (!isInitialized)
            throw new InvalidOperationException("Ten obiekt powodował wyjątek typu SerializationException przy próbie deserializacji.");
          result = BackupConfiguration.GetTaskFromServer(task.Server, task.DatabaseName);
          try
          {
            if (result == null)
              result = BackupConfiguration.AddNewTask(task, GetCredentialsStore(), maxBackupsOnServer);
          }
          catch (Exception ex)
          {
            throw new SQLServerBackupException(ex.Message, ex);
          }
        }
        );
      return result;
    }

    // Wysłanie informacji o nowym zabezpieczanym obiekcie na serwer
    internal long RegisterDatabaseBackupOnServer(string server, string database, uint maxBackupsLimit, long newScheduleId)
    {
      // Runs under _lock through ExternalChange, which does not check Enabled. A newScheduleId of
      // 0 means the server task's ScheduleId is used for the schedule name. If the server has no
      // backup id for this database yet, a set-up action creates one. Otherwise the existing id
      // gets its backup limit and its schedule updated in two separate sessions. The resulting id
      // is returned.
      return ExternalChange<long>(delegate
                                  {
                                    if (!isInitialized)
                                      throw new InvalidOperationException("Ten obiekt powodował wyjątek typu SerializationException przy próbie deserializacji.");
                                    string scheduleName;
                                    if (newScheduleId == 0)
                                      scheduleName = GetSynchronizationDatabase().GetScheduleName(BackupConfiguration.GetServerTask(server).ScheduleId);
                                    else
                                      scheduleName = GetSynchronizationDatabase().GetScheduleName(newScheduleId);
                                    long? dataBaseBackupId = UserQueriesFacade.GetDatabaseBackupId(server, database);
                                    if(dataBaseBackupId==null)
                                    {
                                    var createDatabaseBackupAction = remoteActionsFactory
                                        .CreateSetUpDatabaseBackup(myUserId, server, database, maxBackupsLimit, scheduleName);
                                    try
                                    {
                                      using (var session = connector.CreateSingleActionSession())
                                        session.PerformAction(createDatabaseBackupAction);
                                    }
                                    catch (ScheduleNotFoundException)
                                    {
                                      // When the server does not know the schedule, the same
                                      // schedule id is loaded, persisted through the scheduler as
                                      // an ISchedulesStore, and the set-up action is retried once.
                                      // A second failure propagates to the caller.
                                      var newSchedule = scheduler.GetSchedule(newScheduleId == 0 ? BackupConfiguration.GetServerTask(server).ScheduleId : newScheduleId);
                                      ((ISchedulesStore)scheduler).Persist(newSchedule);
                                      using (var session = connector.CreateSingleActionSession())
                                      {
                                        session.PerformAction(createDatabaseBackupAction);
                                      }
                                    }
                                        // The new id is read from the action after it has been
                                        // performed.
                                        dataBaseBackupId = createDatabaseBackupAction.DatabaseBackupId;
                                    }
                                    else
                                    {
                                        var updateDatabaseBackupAction = remoteActionsFactory.CreateUpdateDatabaseBackup((ulong)dataBaseBackupId, maxBackupsLimit);
                                        using (var session2 = connector.CreateSingleActionSession())
                                            session2.PerformAction(updateDatabaseBackupAction);

                                        var updateDbBackupScheduleAction = remoteActionsFactory.CreateUpdateDbBackupScheduleAction((ulong)dataBaseBackupId, scheduleName);
                                        using (var session3 = connector.CreateSingleActionSession())
                                            session3.PerformAction(updateDbBackupScheduleAction);
                                    }
                                    return (long)dataBaseBackupId;
                                  }
        );
    }

    /// <summary>
    /// Adds one database backup in this order: register crash-recovery info, take the per-database
    /// lock, store the task locally, register it on the server, save the server id locally, and
    /// remove the recovery info. If any step throws, the recovery info stays registered and the
    /// lock is still released.
    /// </summary>
    public void AddNewDatabaseBackupTask(string databaseName, NewDBBackupParams parameters, GuiProviderContext guiCtx)
    {
      if (!isInitialized)
        throw new InvalidOperationException("Ten obiekt powodował wyjątek typu SerializationException przy próbie deserializacji.");
      // The random file name without its extension becomes the task's temporary folder name; for
      // example "x1y2z3ab.cde" gives "x1y2z3ab".
      var temporaryLocalPath = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
      long? credentialsId;
      // For SQL Server login, an existing CredentialsId wins. Otherwise Login and Password, when
      // both are present, are saved as new credentials and the new id is used. In every other case
      // the task has no credentials.
      if (parameters.AuthenticationType == JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.SQLServerLogin)
      {
        if (parameters.CredentialsId.HasValue)
          credentialsId = parameters.CredentialsId.Value;
        else if (parameters.Login != null && parameters.Password != null)
          credentialsId = GetCredentialsStore().SaveCredential(new OrdinaryCredentials(parameters.Login, parameters.Password));
        else
          credentialsId = null;
      }
      else
      {
        credentialsId = null;
      }

      var task = DatabaseBackupTask.CreateNewBackupTask(parameters.ServerName, databaseName, parameters.AuthenticationType, null, null,
        parameters.RemotePath, temporaryLocalPath, parameters.MaxIncrementalBackups, parameters.PackagesCompression, parameters.Encryption, credentialsId);
      task.ScheduleId = parameters.ScheduleId;
      // -1 marks a task not yet registered on the server. It is replaced by the id that
      // RegisterDatabaseBackupOnServer returns.
      task.BackupInfoIdOnServer = -1;

      // Recovery info is registered before any change, so an interrupted add can be handled by
      // crash recovery. It is removed only after the local and remote steps have all succeeded.
      var addBackupHandle = GetCrashRecoveryManager().Register(task.CreateAddBackupRecoveryInfo(parameters.MaxBackupsOnServer, guiCtx));
      var operationLock = AccuireDatabaseOperationLock(parameters.ServerName, databaseName);
      // A null lock means another operation on this server and database is running. The add is
      // logged and skipped, and no exception is thrown.
      if (operationLock == null)
      {
        Utils.Logger.WriteText(LoggedUserContext, string.Format("Trwa już operacja na bazie danych {1} na serwerze {0}.", parameters.ServerName, databaseName));
        return;
      }
      try
      {
        // AddBackupTask may return an already stored task for the same database. If so, that task
        // is the one registered and saved.
        task = AddBackupTask(task, parameters.MaxBackupsOnServer);
        task.BackupInfoIdOnServer = RegisterDatabaseBackupOnServer(task.Server, task.DatabaseName, parameters.MaxBackupsOnServer, parameters.ScheduleId);
        SaveTaskLocally(task);
        addBackupHandle.Remove();
      }
      finally
      {
        // Disposing the handle raises Released, which removes the key so later operations on this
        // database can take the lock.
        operationLock.Dispose();
      }
    }

    // Usunięcie zadania backupu znajdującego się w lokalnej bazie danych i przeniesienie się w obszar bezpiecznego wykonywania tej operacji
    internal void RemoveTaskLocally(IDatabaseBackupTask task)
    {
      // Removes the task from the local configuration under _lock. It does nothing when the
      // feature is disabled.
      this.LocalChange(delegate
                       {
                         if (!isInitialized)
                           throw new InvalidOperationException("Ten obiekt powodował wyjątek typu SerializationException przy próbie deserializacji.");
                         BackupConfiguration.RemoveTask(task);
                       });
    }

    /// <summary>
    /// Sends a remove action for the task's server-side backup id. BackupInfoIdOnServer must have a
    /// value; otherwise reading .Value throws InvalidOperationException.
    /// </summary>
    internal void RemoveRemoteBackup(IDatabaseBackupTask task)
    {
      this.LocalChange(delegate
                     {
                       if (!isInitialized)
                         throw new InvalidOperationException("Ten obiekt powodował wyjątek typu SerializationException przy próbie deserializacji.");
                       var remoteRemoveDatabaseBackupAction = remoteActionsFactory.CreateRemoveDatabaseBackup((ulong)task.BackupInfoIdOnServer.Value);
                       using (var session = connector.CreateSingleActionSession())
                         session.PerformAction(remoteRemoveDatabaseBackupAction);
                     });
    }

    /// <summary>
    /// Resolves the remote path to a file-system element and, if that element has a DatabaseId,
    /// sends a remove action for that single id. Any exception is logged and not rethrown, so
    /// callers are not told about a failed removal.
    /// </summary>
    internal void RemoveRemoteDatabase(CymeVelVisualRemotePath remotePath)
    {
      this.LocalChange(delegate
                     {
                       if (!isInitialized)
                         throw new InvalidOperationException("Ten obiekt powodował wyjątek typu SerializationException przy próbie deserializacji.");
                       try
                       {
                         using (var fileSystemHandle = UserQueriesFacade.GetFileSystemHandle(remotePath))
                         {
                           if (fileSystemHandle.GetElement().DatabaseId.HasValue)
                           {
                             var databaseIds = new List<long>();
                             databaseIds.Add(fileSystemHandle.GetElement().DatabaseId.Value);
                             var removeAction = ActionsFactory.CreateRemoveAction(databaseIds);
                             using (var session = connector.CreateSingleActionSession())
                               session.PerformAction(removeAction);
                           }
                         }
                       }
                       catch (Exception ex)
                       {
                         Utils.Logger.WriteException(LoggedUserContext, ex);
                       }
                     });
    }

    /// <summary>
    /// Removes a backup task in this order: register recovery info, delete the task's own
    /// credentials, remove the task locally, delete the server credentials if no server task
    /// remains, remove the remote backup, and remove the recovery info.
    /// </summary>
    public void RemoveDatabaseBackupTask(IDatabaseBackupTask task)
    {
      var removeBackupHandle = crashRecoveryManager.Register(task.CreateRemoveBackupRecoveryInfo());

      // The server-level credentials id is read before the local removal, because the server task
      // may no longer exist afterwards. The server task must exist at this point, since its
      // CredentialsId is read directly.
      var credentialsId = BackupConfiguration.GetServerTask(task.Server).CredentialsId;
      // Task credentials are deleted only when they differ from the server's, so credentials
      // shared with the server task are kept.
      if (task.CredentialsId != null && task.CredentialsId != credentialsId)
      {       
          GetCredentialsStore().DeleteCredentials((int)task.CredentialsId);
      }

      RemoveTaskLocally(task);

        // The server-level credentials are deleted only when removing this task left the server
        // without a task, that is, when GetServerTask now returns null.
        if (credentialsId != null && BackupConfiguration.GetServerTask(task.Server) == null)
        {
           GetCredentialsStore().DeleteCredentials((int)credentialsId);
        }

      RemoveRemoteBackup(task);

      removeBackupHandle.Remove();
    }

    /// <summary>
    /// Writes the task's current data to the local configuration under _lock. It does nothing when
    /// the feature is disabled.
    /// </summary>
    internal void SaveTaskLocally(IDatabaseBackupTask task)
    {
      this.LocalChange(delegate
                       {
                         if (!isInitialized)
                           throw new InvalidOperationException("Ten obiekt powodował wyjątek typu SerializationException przy próbie deserializacji.");
                         BackupConfiguration.UpdateTaskData(task);
                       }
        );
    }

    /// <summary>
    /// Sends the new backup limit for the task's server id. BackupInfoIdOnServer must have a value.
    /// </summary>
    internal void UpdateRemoteTask(IDatabaseBackupTask task, uint maxBackupsLimit)
    {
      this.LocalChange(delegate
                     {
                       if (!isInitialized)
                         throw new InvalidOperationException("Ten obiekt powodował wyjątek typu SerializationException przy próbie deserializacji.");
                       var updateDatabaseBackupAction = remoteActionsFactory.CreateUpdateDatabaseBackup((ulong)task.BackupInfoIdOnServer.Value, maxBackupsLimit);
                       using (var session = connector.CreateSingleActionSession())
                         session.PerformAction(updateDatabaseBackupAction);
                     });
    }

    /// <summary>
    /// Stores changed server-level backup settings locally under _lock.
    /// </summary>
    public void UpdateServerBackupLocally(IDatabaseServerTask task)
    {
      this.LocalChange(delegate
                       {
                         if (!isInitialized)
                           throw new InvalidOperationException("Ten obiekt powodował wyjątek typu SerializationException przy próbie deserializacji.");
                         BackupConfiguration.UpdateServerBackupTask(task);
                       }
        );
    }

    /// <summary>
    /// Updates the server first and the local copy second. If either step throws, the recovery info
    /// registered with the new limit stays in place.
    /// </summary>
    public void UpdateDatabaseBackupTask(IDatabaseBackupTask task, uint maxBackupsLimit)
    {
      var updateBackupHandle = crashRecoveryManager.Register(task.CreateEditBackupRecoveryInfo(maxBackupsLimit));
      UpdateRemoteTask(task, maxBackupsLimit);
      SaveTaskLocally(task);
      updateBackupHandle.Remove();
    }

    /// <summary>
    /// Forwards straight to the background task. No lock or Enabled check is applied here.
    /// </summary>
    public void SynchronizeNow(string serverName, string databaseName, DBBackupOptions backupOptions, ITransferGroup transferGroup,
      GuiProviderContext guiCtx)
    {
      BackgroundTask.SynchronizeNow(serverName, databaseName, backupOptions,
        transferGroup, guiCtx);
    }

    /// <summary>
    /// Same as the overload above, using a default DBBackupOptions.
    /// </summary>
    public void SynchronizeNow(string serverName, string databaseName, ITransferGroup transferGroup, GuiProviderContext guiCtx)
    {
      SynchronizeNow(serverName, databaseName, new DBBackupOptions(), transferGroup, guiCtx);
    }

    /// <summary>
    /// Runs the function under _lock and returns its value. Unlike GlobalChange, it runs even when
    /// the feature is disabled.
    /// </summary>
    private T ExternalChange<T>(Func<T> changeFunction)
    {
      T result = default(T);
      object lockObj = _lock;
      lock (lockObj)
      {
        result = changeFunction();
      }
      return result;
    }

    /// <summary>
    /// Runs the change under _lock with no before or after steps. The change is skipped when the
    /// feature is disabled.
    /// </summary>
    private void LocalChange(Action changeFunction)
    {
      GlobalChange(null, changeFunction, null);
    }

    /// <summary>
    /// beforeLocking and afterLocking always run inside the lock, while changeFunction runs only
    /// when Enabled is true. An exception from any step leaves the lock through the lock statement
    /// and skips the steps after it.
    /// </summary>
    private void GlobalChange(Action beforeLocking, Action changeFunction, Action afterLocking)
    {
      object lockObj = _lock;
      lock (lockObj)
      {
        if (beforeLocking != null)
          beforeLocking();
        if (Enabled)
          changeFunction();
        if (afterLocking != null)
          afterLocking();
      }
    }

    /// <summary>
    /// A non-blocking, non-reentrant try-lock per server and database. It returns a handle when the
    /// pair is free and returns null at once when it is already held. Example: server "srv" and
    /// database "db" give the key "srv$db". A second call with the same pair returns null until the
    /// first handle is disposed.
    /// </summary>
    public IDisposable AccuireDatabaseOperationLock(string server, string database)
    {
      if (server == null)
        throw new ArgumentNullException("server");
      if (database == null)
        throw new ArgumentNullException("database");
      object lockContainer = _lockChanges;
      lock (lockContainer)
      {
        var lockKey = server + "$" + database;
        if (!synchronizationLocks.ContainsKey(lockKey))
        {
          // The handler captures lockKey and removes it under _lockChanges, so releasing a lock is
          // serialized with acquiring one.
          EventHandler<EventArgs> eventHandler = delegate
                                      {
                                        object container = this._lockChanges;
                                        lock (container)
                                        {
                                          synchronizationLocks.Remove(lockKey);
                                        }
                                      };
          var result = new LockReleaseEvent();
          result.Released += eventHandler;
          synchronizationLocks[lockKey] = result;
          return result;
        }
      }
      return null;
    }

    #endregion

    /// <summary>
    /// Disposes only the current BackupConfiguration, and only if Initialize created it.
    /// </summary>
    public void Dispose()
    {
      if (this.BackupConfiguration != null)
        this.BackupConfiguration.Dispose();
    }

    /// <summary>
    /// The handle AccuireDatabaseOperationLock returns. Each Dispose call raises Released once,
    /// which triggers the removal of the dictionary key.
    /// </summary>
    private sealed class LockReleaseEvent : IDisposable
    {
      public event EventHandler<EventArgs> Released;

      private void RaiseReleased()
      {
        if (Released != null)
          Released(this, EventArgs.Empty);
      }

      public void Dispose()
      {
        RaiseReleased();
      }
    }

  }
}
