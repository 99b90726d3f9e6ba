/*
 * Acts as the remotable per-user entry point of the backup service. The constructor sets up only
 * the web-service feed, the server addressing and the GUI provider and dispatcher. Start logs on
 * and builds the whole session graph under _loginLock in a fixed dependency order: local
 * databases, crash recovery, schedules, transfer tasks, background synchronization and periodic
 * servants. Stop and StopUnclosedServices tear that graph down and clear the session fields, and
 * Start calls StopUnclosedServices first and again on failure, so a half-built session does not
 * stay behind. Connection events from the feed and the RSync connector are folded into two flags
 * and re-raised on the thread pool as ConnectionStateChanged, which also drives the chron master
 * and connection-restored crash recovery.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using CFS;
using CFS.Facades;
using CrashRecovery;
using DatabaseCommonTools;
using CymeVel.DatabaseCommon;
using CymeVel.SQLServerDatabaseBackup;
using CymeVel.SQLServerDatabaseBackup.CrashRecovery.Factories;
using CymeVel.SQLServerDatabaseBackup.CrashRecovery.Infos;
using JalvoMex;
using JalvoMex.CrashRecovery;
using RalvoRix.Paths;
using IBardCore;
using IBardCore.Communication;
using IBardCore.Communication.Shell;
using IBardCore.Communication.WebServices;
using JalraNia;
using JalraNia.Configuration;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.Reporting;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using JalraNia.RemoteCommunication.Exceptions.CryptoExceptions;
using JalraNia.RemoteCommunication.RSync;
using JalraNia.TaskScheduler;
using IBardCrashRecovery;
using IBardHighLevel;
using IBardHighLevel.AgentFacadeHelpers;
using IBardHighLevel.Actions;
using IBardHighLevel.CrashRecovery.Factories;
using IBardHighLevel.RecoveryInfo;
using IBardHighLevel.SynchronizationDatabaseWrapper;
using IBardHighLevel.TaskScheduler;
using IBardHighLevel.TaskScheduler.Migration;
using WelvoDor;
using LorvaRex;
using LorvaRex.RSync;
using LorvaRex.ServerActions;
using LorvaRex.SourceAccess;
using LorvaRex.SourceAccess.CredentialsStoring;
using LorvaRex.SourceAccess.VSS;
using LorvaRex.TransferTasksManagement.TransferGrouping;
using LorvaRex.TransferTasksResore;
using LorvaRex.UserActionsFactory;
using LorvaRex.UserQueriesFacade;
using LorvaRex.Utils;
using ElriDor.API;
using ElriDor.GuiCommunication;
using Language;
using MiddleLayerSubsystems;
using MiddleLayerSubsystems.Crypt;
using MiddleLayerSubsystems.Proxy;
using ServiceClientCommon;
using Utils;
using Utils.Chronic;
using Utils.Collections;
using Utils.Helpers;
using Utils.HotTesting;
using OnlineBackup;

namespace ElriDor
{
	/// <summary>
	/// Interface providing client access to the backup service
	/// </summary>
	internal class ServiceFacade : MarshalByRefObject, ServiceClientCommon.IServiceFacade
	{
		/// <summary>
		/// Profile's object lock
		/// </summary>
		private readonly object _loginLock = new object();

		/// <summary>
		/// Held only by ChangePassword, so password changes are serialized among themselves without
		/// waiting on _loginLock, which Start holds for the whole log-on.
		/// </summary>
		private readonly object _passwordChangeLock = new object();

		/// <summary>
		/// Every GUI call goes through this provider. RegisterProvider and UnRegisterProvider add
		/// and remove real providers, and its GuiStatusChanged event drives the start and stop of
		/// the shell handlers.
		/// </summary>
		private readonly SwitchingGuiProvider _guiProvider;

		/// <summary>
		/// Stored profiles, used for duplicate checks and to persist credentials in SavePassword
		/// and ChangePassword.
		/// </summary>
		private readonly IB24Profiles _profileManager;

		/// <summary>
		/// Turns the log-on's profile hash and lowercased login names into the profile directory
		/// name used for the LoggedUserContext.
		/// </summary>
		private readonly ProfilesMappingManager _profilesMappingManager;

		/// <summary>
		/// Created once per facade and kept across log-ons. Its connection and forced-close events
		/// are subscribed in the constructor, and Start passes it to most session objects.
		/// </summary>
		private readonly OnlineBackupFeed _webServices;

		// The server addresses the web services and the RSync connector follow (020's IServersAddressing).
		private readonly IServersAddressing _serversAddressing;

		/// <summary>
		/// The fields down to _localFilesHandler hold one logged-on session. Start assigns them,
		/// and Stop or StopUnclosedServices sets the main ones back to null, so outside a session
		/// they may be null or left over from the previous session.
		/// </summary>
		private SourceAccessManager _accessManager;
		private ISynchronizationManager _backgroundSynchronization;
		/// <summary>
		/// Created on the first log-on that gets this far and reused by later log-ons, so its
		/// connection-change subscription is added only once per facade.
		/// </summary>
		private ChronMaster _chronMaster;
		private CrashRecoveryChronServant _crashRecoveryBackgroundWorker;
		private ICrashRecoveryManager _crashRecoveryManager;
		private ICredentialsStore _credentialsStore;
		private IBardFilesExecutionManager _executionManager;
		private FileSystemHandlesManager _handlesManager;
		/// <summary>
		/// Last known liveness of the data-provider and RSync links. A report equal to the stored
		/// flag is dropped, so only a change is raised; both start true, so the first report that
		/// matters is a drop.
		/// </summary>
		private bool _isDataProviderConnectionAlive;
		private bool _isRSyncConnectionAlive;
		/// <summary>
		/// Guarded by _loginLock through IsShellServicesRunning; nothing else in this class touches
		/// it directly.
		/// </summary>
		private bool _isShellServicesRunning;
		private LoggedUserContext _loggedUserContext;
		private ProfileConfiguration _profileConfiguration;
		/// <summary>
		/// Replaced by PrepareRSync at each log-on, together with the connector it watches. It is
		/// registered with the chron master and handed to the transfer-task and SQL Server backup
		/// subsystems.
		/// </summary>
		private InternetConnectionChronServant _retryManager;
		private IRSyncConnector _rsyncConnector;
		private IB24Credentials _rsyncCredentials;
		private ScheduleFacade _scheduleFacade;
		private ShadowCopyManager _shadowManager;
		private SQLServerBackupFeature _sqlServerBackup;
		private IUploadTasksStatistics _statistics;
		private ISynchronizationDatabase _synchronizationDatabase;
		private RemovedSynchronizationChronServant _synchronizationRemovalManager;
		private ITaskManagementFacade _taskManagementFacade;
		private ITransferTasksManager _transferTasksManager;
		/// <summary>
		/// Read through CryptingProperties under _loginLock. Start builds it from the profile
		/// configuration and reloads it, tolerating crypto failures.
		/// </summary>
		private CryptingProperties _usedEncryptionProperties;
		private IUserActionsFacade _userActionsFacade;
		private UserMessagesChronServant _userMessagesManager;
		private IUserQueriesFacade _userQueriesFacade;
		private GuiDispatcher _guiDispatcher;
		private RequestHandlerFactory _virtualDriveHandler;
		private LocalFilesIBardOperationsHandler _localFilesHandler;
		/// <summary>
		/// Backing store of ConnectionStateChanged. Adding, removing and raising handlers all go
		/// through this wrapper rather than a plain delegate field.
		/// </summary>
		private readonly ThreadSafeEventWrapper<ServersAvailabilityChangedEventArgs> _safeConnectionStateChangedEvent =
			new ThreadSafeEventWrapper<ServersAvailabilityChangedEventArgs>();

		/// <summary>
		/// Creates service facade
		/// </summary>
		/// <param name="profilesManager">profile manager</param>
		/// <param name="mapping">profiles mapping</param>
		public ServiceFacade(IB24Profiles profilesManager, ProfilesMappingManager mapping)
		{
			// Only the profile manager is checked. A null mapping is accepted here and fails only
			// when Start dereferences it to get the profile directory.
			if (profilesManager == null)
			{
				throw new ArgumentNullException("profilesManager");
			}

			// Both links count as alive until the feed or the connector reports otherwise;
			// RemoteConnectionStateChanged compares each report against these flags.
			_isDataProviderConnectionAlive = true;
			_isRSyncConnectionAlive = true;

			_profileManager = profilesManager;
			var autoDecision = new AutoDecisionProperties();

			// The switching provider starts around a DummyGuiProvider built with default
			// AutoDecisionProperties, so GUI calls made before any real GUI registers still have a
			// provider to go to.
			_guiProvider = new SwitchingGuiProvider(new DummyGuiProvider(autoDecision));
			_guiDispatcher = new GuiDispatcher(_guiProvider);
			// The addressing comes from the servers configuration section. It is shared by the
			// feed, the RSync connector and the event-server API client built in Start.
			_serversAddressing = new RSWSServersAddressing(ServersConfigurationSection.GetConfiguration());
			_webServices = CreateOnlineBackupFeed(_serversAddressing, profilesManager);
			// These subscriptions stay for the facade's lifetime, across every log-on and log-off.
			_webServices.RemoteConnectionStateChanged += RemoteConnectionStateChanged;
			_webServices.SessionForciblyClosed += SessionForciblyClosed;
			_guiProvider.GuiStatusChanged += SwitchingGuiProviderStatusChanged;
			// Default availability until the first ConnectionStateChanged after a log-on replaces
			// it through SetServersAvaliability.
			ServersAvaliability = new DefaultServersAvaliabilityStateProvider();
			_profilesMappingManager = mapping;
		}

		/// <summary>
		/// Wraps feed construction only to log the temp path when access is denied. It then
		/// rethrows the same exception with throw;, keeping its stack trace.
		/// </summary>
		private static OnlineBackupFeed CreateOnlineBackupFeed(IServersAddressing serversAddressing, IIB24Profiles profiles)
		{
			try
			{
				return new OnlineBackupFeed(serversAddressing, profiles);
			}
			catch (UnauthorizedAccessException)
			{
				Logger.WriteText("Temp path: ", Path.GetTempPath());
				throw;
			}
		}

		/// <summary>
		/// When set before Start, a successful log-on also posts the profiles-migration problem
		/// message to the user as an extended message.
		/// </summary>
		public bool ShowMigrationException { get; set; }

		/// <summary>
		/// The account's features, as the log-on returned them (027's IServiceFacade).
		/// </summary>
		public Features AvailableFeatures { get; private set; }

		/// <summary>
		/// The service's regulations text, from the web service (027's IServiceFacade).
		/// </summary>
		public string CheckRegulations()
		{
			// Forwards to the web service without checking IsLogged, since the feed exists from
			// construction.
			return _webServices.CheckRegulations();
		}

		/// <summary>
		/// Replaced by SetServersAvaliability on each connection change after log-on, because the
		/// event args themselves serve as the provider.
		/// </summary>
		public IServersAvaliabilityStateProvider ServersAvaliability { get; set; }

		public void UnRegisterProvider(IGuiProvider guiProvider)
		{
			_guiProvider.UnRegisterGuiProvider(guiProvider);
		}

		/// <summary>
		/// Handlers may be added before any log-on. Start adds two of its own, and both
		/// StopUnclosedServices and Stop remove them.
		/// </summary>
		public event EventHandler<ServersAvailabilityChangedEventArgs> ConnectionStateChanged
		{
			add { _safeConnectionStateChangedEvent.AddHandler(value); }
			remove { _safeConnectionStateChangedEvent.RemoveHandler(value); }
		}

		/// <summary>
		/// Raises synchronously on the calling thread. This class reaches it through
		/// OnConnectionStateChangedAsync, so handlers run on a thread-pool thread.
		/// </summary>
		private void OnConnectionStateChanged(ServersAvailabilityChangedEventArgs e)
		{
			_safeConnectionStateChangedEvent.Raise(this, e);
		}

		public event EventHandler<GuiStatusChangedEventArgs> GuiStatusChanged;

		/// <summary>
		/// Copies the delegate to a local first, so a handler removed on another thread between the
		/// null check and the call cannot make the call hit null.
		/// </summary>
		public void OnGuiStatusChanged(GuiStatusChangedEventArgs e)
		{
			EventHandler<GuiStatusChangedEventArgs> handler = GuiStatusChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public IGuiDispatcher GuiDispatcher
		{
			get { return _guiDispatcher; }
		}

		/// <summary>
		/// Null before the first log-on. Start replaces it with a new context on each log-on.
		/// </summary>
		public ILoggedUserContext LoggedUserContext
		{
			get { return _loggedUserContext; }
		}

		/// <summary>
		/// Queued on the thread pool so the feed's event returns at once. Stop(true) then waits for
		/// _loginLock and logs out every GUI.
		/// </summary>
		private void SessionForciblyClosed(object sender, EventArgs e)
		{
			ThreadPool.QueueUserWorkItem(a => Stop(true));
		}

		private void RemoteConnectionStateChanged(object sender, RemoteConnectionStateChangedEventArgs e)
		{
			// Consumer and IRemoteDataProvider senders share the data-provider flag. With the flag
			// true, a report of false sets it and raises (false, current RSync); a second false
			// report is dropped.
			if (sender is Consumer || sender is IRemoteDataProvider)
			{
				if (e.IsAlive == _isDataProviderConnectionAlive)
				{
					return;
				}
				_isDataProviderConnectionAlive = e.IsAlive;
			}
			else if (sender is IRSyncConnector)
			{
				if (e.IsAlive == _isRSyncConnectionAlive)
				{
					return;
				}
				_isRSyncConnectionAlive = e.IsAlive;
			}
			// A sender of any other type changes no flag but still reaches this point, so it
			// re-raises the current pair. The values are copied into the queued call, so handlers
			// see this moment's state even if the fields change first.
			OnConnectionStateChangedAsync(_isDataProviderConnectionAlive, _isRSyncConnectionAlive);
			// Null before the first log-on, since PrepareRSync creates it. The argument order here
			// is RSync first, then data provider.
			if (_retryManager != null)
			{
				_retryManager.OnConnectionStateChangedExternally(_isRSyncConnectionAlive, _isDataProviderConnectionAlive);
			}
		}

		/// <summary>
		/// Captures the two booleans as values, so the queued work raises exactly the pair passed
		/// in, whatever the fields hold later.
		/// </summary>
		private void OnConnectionStateChangedAsync(bool isDataProviderConnectionAlive, bool isRSyncConnectionAlive)
		{
			ThreadPool.QueueUserWorkItem(a => OnConnectionStateChanged(isDataProviderConnectionAlive, isRSyncConnectionAlive));
		}

		private void OnConnectionStateChanged(bool isDataProviderConnectionAlive, bool isRSyncConnectionAlive)
		{
			OnConnectionStateChanged(new ServersAvailabilityChangedEventArgs(isDataProviderConnectionAlive, isRSyncConnectionAlive));
		}

		/// <summary>
		/// Loading failures are only logged: nothing is removed or shown to the user, unlike
		/// CrashRecoveryFailed.
		/// </summary>
		private void _crashRecoveryManager_CrashRecoveryInfoLoadingFailed(object sender, CrashRecoveryErrorEventArgs e)
		{
			Logger.WriteText("Handling crash recovery exception !: " + e.UnderlyingException.Message);
			Logger.WriteException(e.UnderlyingException);
		}

		/// <summary>
		/// Decides whether a failed recovery entry is kept. A rename that failed with an
		/// IOException disposes both subtree handles, shows the error and keeps the entry.
		/// CannotRetrieveFolderDataException is logged and kept. Any other failure is logged and
		/// the entry removed.
		/// </summary>
		private void CrashRecoveryFailed(object sender, CrashRecoveryErrorEventArgs e)
		{
			if (e.CrashRecoveryInfo is RenameRecoveryInfo)
			{
				var m = e.CrashRecoveryInfo as RenameRecoveryInfo;
				// A rename that fails with anything other than IOException falls through to the
				// generic checks below.
				if (e.UnderlyingException is IOException)
				{
					m.SourceSubtreeHandle.Dispose();
					m.TargetSubtreeHandle.Dispose();
					_guiProvider.ShowErrorMessage(e.UnderlyingException);
					return;
				}
			}
			if (e.UnderlyingException is CannotRetrieveFolderDataException)
			{
				Logger.WriteText(
					"Crash recovery CannotRetrieveFolderDataException exception, NOT removing recoveryInfo: " +
					e.UnderlyingException.Message);
				Logger.WriteException(e.UnderlyingException);
				return;
			}
			Logger.WriteText("Crash recovery exception, removing recoveryInfo: " + e.UnderlyingException.Message);
			Logger.WriteException(e.UnderlyingException);
			// Removing through the handle drops this recovery entry, so the manager does not
			// attempt it again.
			e.CrashRecoveryInfoHandle.Remove();
		}

		/// <summary>
		/// A registration with InteractiveChanged set serves the removal manager and builds the
		/// shell handlers only while logged on, then reports. An unregistration with it reports
		/// first and then drops the handlers. Either action without InteractiveChanged reports
		/// nothing, and any other action is reported as it is.
		/// </summary>
		private void SwitchingGuiProviderStatusChanged(object sender, GuiStatusChangedEventArgs args)
		{
			if (args.StatusChangeAction == ChangeAction.Registred)
			{
				if (args.InteractiveChanged)
				{
					// The removal manager and the facades the shell services use are made at log-on
					// (Start, which serves the removal manager itself): a GUI registered before it
					// only reports its status.
					if (IsLogged)
					{
						_synchronizationRemovalManager.Serve();
						StartShellServices();
					}
					OnGuiStatusChanged(args);
				}
			}
			else if (args.StatusChangeAction == ChangeAction.UnRegistred)
			{
				if (args.InteractiveChanged)
				{
					OnGuiStatusChanged(args);
					StopShellServices();
				}
			}
			else
			{
				OnGuiStatusChanged(args);
			}
		}

		/// <summary>
		/// Builds the virtual-drive and context-menu handlers from the current session facades, so
		/// it must run only after Start has created them. Calling it again replaces both instances.
		/// </summary>
		private void StartShellServices()
		{
			_virtualDriveHandler = new RequestHandlerFactory(_taskManagementFacade, _userActionsFacade, _userQueriesFacade,
			                                                 _synchronizationDatabase, _guiDispatcher, _profileConfiguration,
			                                                 _loggedUserContext);
			_localFilesHandler = new LocalFilesIBardOperationsHandler(_guiDispatcher, _taskManagementFacade, _userQueriesFacade,
			                                                          _userActionsFacade, _synchronizationDatabase, _loggedUserContext);
		}

		/// <summary>
		/// Only clears the references; the handler objects are not shut down here.
		/// </summary>
		private void StopShellServices()
		{
			_virtualDriveHandler = null;
			_localFilesHandler = null;
		}

		/// <summary>
		/// Profile limits are multiplied by 1024 for the connector, so 256 becomes 262144 bytes per
		/// second. The setters write straight to _rsyncConnector, which exists once a log-on has
		/// reached PrepareRSync.
		/// </summary>
		private void TransferLimitsChanged(object sender, EventArgs e)
		{
			DownloadLimitInBytesPerSecond = ProfileConfiguration.DownloadLimit * 1024;
			UploadLimitInBytesPerSecond = ProfileConfiguration.UploadLimit * 1024;
		}

		/// <summary>
		/// Reads and writes under _loginLock, so a value set during Start or Stop is seen only
		/// after that call releases the lock.
		/// </summary>
		internal bool IsShellServicesRunning
		{
			get
			{
				lock (_loginLock)
				{
					return _isShellServicesRunning;
				}
			}
			set
			{
				lock (_loginLock)
				{
					_isShellServicesRunning = value;
				}
			}
		}

		/// <summary>
		/// Handles manager facade
		/// </summary>
		public FileSystemHandlesManager HandlesManager { get { return _handlesManager; } }

		public ICrashRecoveryManager CrashRecoveryManager
		{
			get { return _crashRecoveryManager; }
		}

		/// <summary>
		/// User messages manager
		/// </summary>
		public UserMessagesChronServant UserMessagesManager
		{
			get { return _userMessagesManager; }
		}

		/// <summary>
		/// User actions facade
		/// </summary>
		public IUserActionsFacade UserActionsFacade
		{
			get { return _userActionsFacade; }
		}

		/// <summary>
		/// White list user queries facade
		/// </summary>
		public IUserQueriesFacade UserQueriesFacade
		{
			get { return _userQueriesFacade; }
		}

		/// <summary>
		/// User profile configuration
		/// </summary>
		public ProfileConfiguration ProfileConfiguration
		{
			get { return _profileConfiguration; }
		}

		/// <summary>
		/// Download session
		/// </summary>
		public ITransferSession DownloadSession
		{
			// Both session properties forward to the tasks manager, which is null outside a
			// session, so reading them then throws NullReferenceException.
			get { return TasksManager.DownloadSession; }
		}

		/// <summary>
		/// Upload session
		/// </summary>
		public ITransferSession UploadSession
		{
			get { return TasksManager.UploadSession; }
		}

		/// <summary>
		/// Background synchronization facade
		/// </summary>
		public ISynchronizationManager BackgroundSynchronization
		{
			get { return _backgroundSynchronization; }
		}


		/// <summary>
		/// User tasks list facade
		/// </summary>
		public ITaskManagementFacade TaskManagementFacade
		{
			get { return _taskManagementFacade; }
		}

		/// <summary>
		/// Crypting properties
		/// </summary>
		public CryptingProperties CryptingProperties
		{
			// Taken under _loginLock, so a reader waits while Start is replacing the properties.
			get
			{
				lock (_loginLock)
				{
					return _usedEncryptionProperties;
				}
			}
		}

		/// <summary>
		/// Synchronization database
		/// </summary>
		public ISynchronizationDatabase SynchronizationDatabase
		{
			get { return _synchronizationDatabase; }
		}

		/// <summary>
		/// Schedule facade
		/// </summary>
		public IScheduler ScheduleFacade
		{
			get { return _scheduleFacade; }
		}

		/// <summary>
		/// Tasks Manager
		/// </summary>
		public ITransferTasksManager TasksManager
		{
			get { return _transferTasksManager; }
		}

		/// <summary>
		/// Sql server backup feature
		/// </summary>
		public ISQLServerBackupFeature SQLServerBackup
		{
			get { return _sqlServerBackup; }
		}

		/// <summary>
		/// Set by Start only after the server accepted the log-on and replaced by ChangePassword.
		/// It is kept after Stop, which still logs its Login.
		/// </summary>
		public ISidCredentials Credentials { get; private set; }

		/// <summary>
		/// User credentials store
		/// </summary>
		public ICredentialsStore CredentialsStore
		{
			get { return _credentialsStore; }
		}

		#region Shell communication handlers

		/// <summary>
		/// Null until a GUI registers interactively while logged on, and null again after it
		/// unregisters.
		/// </summary>
		public LocalFilesIBardOperationsHandler ContextMenuHandler
		{
			get { return _localFilesHandler; }
		}

		public RequestHandlerFactory VirtualDriveHandler
		{
			get { return _virtualDriveHandler; }
		}

		#endregion

		/// <summary>
		/// True when logged
		/// </summary>
		public bool IsLogged { get; set; }

		/// <summary>
		/// Write-only shorthands for the connector's limits. They dereference _rsyncConnector, so
		/// they are usable only after PrepareRSync.
		/// </summary>
		private int UploadLimitInBytesPerSecond
		{
			set { _rsyncConnector.UploadLimitInBytesPerSecond = value; }
		}

		private int DownloadLimitInBytesPerSecond
		{
			set { _rsyncConnector.DownloadLimitInBytesPerSecond = value; }
		}

		public AbstractPackageCompressionFeature PackageCompressionFeature { get; private set; }

		/// <summary>
		/// Creates a fresh throttled connector for each log-on. The previous one is unsubscribed
		/// first, so its later connection events no longer move the shared flags. The retry servant
		/// is rebuilt around the new connector and the feed.
		/// </summary>
		private void PrepareRSync(LogOnReturnInformation ri, ISidCredentials credentials)
		{
			Logger.WriteText("Logged to rsync: " + credentials.Login);
			if (_rsyncConnector != null)
			{
				_rsyncConnector.RemoteConnectionStateChanged -= RemoteConnectionStateChanged;
			}
			// 022's connector signs in with the web service's session (IUserSessionMaintainer) at the RSync
			// addresses the log-on put into the servers addressing; no RSync password any more.
			_rsyncConnector = new ThrottledRSyncConnector(LoggedUserContext, credentials.Sid, new TcpClientFactory(), _serversAddressing,
			                                              _webServices);
			_rsyncConnector.RemoteConnectionStateChanged += RemoteConnectionStateChanged;
			_retryManager = new InternetConnectionChronServant(_rsyncConnector, _webServices);
			// (The feed's RemoteAddressesChanged and SessionIdChanged are no longer raised: the connector
			// follows the servers addressing and the session itself.)
		}

		/// <summary>
		/// Registers the recovery-info factories that share one IBardRecoveryConfiguration, plus
		/// two that take no configuration, then attaches the failure handlers. Start calls it after
		/// the transfer-task, synchronization-process and schedule-delete factories are registered
		/// and before the SQL Server backup ones.
		/// </summary>
		private void PrepareCrashRecoveryManager(ICrashRecoveryManager crashRecoveryManager,
		                                         ISynchronizationDatabase synchronizationDatabase,
		                                         IUserQueriesFacade userQueriesFacade,
		                                         ISynchronizationDatabaseHandlesManager synchronizationHandlesManager,
		                                         IRSyncConnector rsyncConnector, IGuiDispatcher guiProvider, IActionsAbstractFactory actionsFactory,
		                                         IScheduler scheduleFacade, 
												 ISourceAccessManager accessManager, ISynchronizationManager backgroundSynchronizationManager)
		{
			var creationConfiguration = new IBardRecoveryConfiguration(synchronizationHandlesManager, synchronizationDatabase,
			                                                           rsyncConnector, guiProvider, actionsFactory,
			                                                           userQueriesFacade, scheduleFacade, accessManager, backgroundSynchronizationManager);
			crashRecoveryManager.RegisterFactory(new TwoWaySynchronizationRecoveryInfoFactory(creationConfiguration, backgroundSynchronizationManager));
			crashRecoveryManager.RegisterFactory(new BackupToIBardRecoveryInfoFactory(creationConfiguration, LoggedUserContext));
			crashRecoveryManager.RegisterFactory(new SynchronizationToIBardRecoveryFactory(creationConfiguration, LoggedUserContext));
			crashRecoveryManager.RegisterFactory(new DeleteFromIBardRecoveryInfoFactory(creationConfiguration, LoggedUserContext));
			crashRecoveryManager.RegisterFactory(new DisableBackupRecoveryFactory());
			crashRecoveryManager.RegisterFactory(new MoveInIBardRecoveryFactory());
			crashRecoveryManager.RegisterFactory(new RenameRecoveryInfoFactory(creationConfiguration, LoggedUserContext));
			crashRecoveryManager.RegisterFactory(new SchedulePersistCrashRecoveryFactory(creationConfiguration, LoggedUserContext));
			crashRecoveryManager.RegisterFactory(new GenericCrashRecoveryFactory<TaskScheduleUpdateCrashRecoveryInfo>(creationConfiguration, LoggedUserContext));
			crashRecoveryManager.RegisterFactory(new GenericCrashRecoveryFactory<MigrateTaskCrashRecoveryInfo>(creationConfiguration, LoggedUserContext));
			crashRecoveryManager.RegisterFactory(new GenericCrashRecoveryFactory<DeleteFromIBardWithRevisionCheckRecoveryInfo>(creationConfiguration, LoggedUserContext));
			crashRecoveryManager.RegisterFactory(new FakeCRFactory());
			crashRecoveryManager.RegisterFactory(new DummyVersionControlRecoveryFactory());
			// Subscribed once per manager instance. Each log-on creates a new manager, so these
			// handlers do not stack.
			crashRecoveryManager.CrashRecoveryFailed += CrashRecoveryFailed;
			crashRecoveryManager.CrashRecoveryInfoLoadingFailed += _crashRecoveryManager_CrashRecoveryInfoLoadingFailed;
		}

		/// <summary>
		/// Reads the version from the entry assembly's name. SendLogsReport sends it in text form.
		/// </summary>
		private static Version GetAssemblyVersion()
		{
			var a = Assembly.GetEntryAssembly();
			AssemblyName n = a.GetName();
			Version v = n.Version;
			return v;
		}

		/// <summary>
		/// Logs on with plain credentials, passing the password as a char array. It copies the
		/// returned system login and e-mail onto the caller's credentials object, then prepares the
		/// RSync connector, so later steps may rely on those fields and on _rsyncConnector.
		/// </summary>
		private LogOnReturnInformation LoginToServer(ISidCredentials rawCredentials, string sidToLogout)
		{
			var ri = _webServices.LogOn(new PlainAuthCredentials(rawCredentials.Login, rawCredentials.Sid, rawCredentials.Password.ToCharArray()), sidToLogout);
			rawCredentials.SystemLogin = ri.SystemLogin;
			rawCredentials.Email = ri.UserEmail;
			PrepareRSync(ri, rawCredentials);
			return ri;
		}

		/// <summary>
		/// Initializes giud provider and logs into server
		/// </summary>
		/// <param name="credentials">server credentials</param>
		/// <param name="sidToLogout"></param>
		public void Start(ISidCredentials credentials, string sidToLogout)
		{
			// The already-logged check and the whole log-on run under _loginLock, so Stop and a
			// second Start wait until this one has finished or failed.
			lock (_loginLock)
			{
				
					if (IsLogged)
					{
						// && binds tighter than ||, so the call is refused when the login matches
						// neither the stored e-mail nor the system login, or when the password
						// differs. A match by either name with the same password returns without
						// doing anything.
						if (credentials.Login != Credentials.Email && credentials.Login != Credentials.SystemLogin ||
						    credentials.Password != Credentials.Password)
						{
							OnLogonStatusChanged(LogonStatus.LogonAborted);
							throw new LogOnFailedException(IBardCore.Resource.LOE_IncorectLoginOrPassword);
						}
						return;
					}

					try
					{
						// Clears anything a previous session or failed attempt left running,
						// including the two connection handlers re-added at the end, so they never
						// stack.
						StopUnclosedServices();
						HotTestManager.Instance.Remove(TestDependency.ClientApi);

						Logger.WriteText("Login: {0}, SID: {1}", credentials.Login, credentials.Sid);

						// Must come first: it fills SystemLogin and Email on credentials and
						// creates _rsyncConnector and _retryManager, and the steps below use all
						// of them.
						var logOnReturnInformation = LoginToServer(credentials, sidToLogout);
						AvailableFeatures = new Features
						{
							EncryptionAvailable = logOnReturnInformation.EncryptionAvailable,
							TwowaySyncAvailable = logOnReturnInformation.TwowaySyncAvailable,
							BackupAvailable = logOnReturnInformation.BackupAvailable,
							NetworkLocationAvailable = logOnReturnInformation.NetworkLocationAvailable,
							APIAvailable = logOnReturnInformation.APIAvailable,
							MaxFilesize = logOnReturnInformation.MaxFilesize,
							MaxScheduleAmount = logOnReturnInformation.MaxScheduleAmount,
							VersionLimit = logOnReturnInformation.VersionLimit
						};

						// Assigned only after the server accepted, so a rejected attempt leaves
						// the previous Credentials in place.
						Credentials = credentials;
						// The directory name is built from the server's profile hash and the
						// lowercased system login, e-mail (null when there is none) and login.
						_loggedUserContext = new LoggedUserContext(
							_profilesMappingManager.GetProfileDirName(logOnReturnInformation.ProfileHash, credentials.SystemLogin.ToLower(), credentials.Email != null ? credentials.Email.ToLower() : null, credentials.Login.ToLower()),
							logOnReturnInformation.ProfileHash, logOnReturnInformation.homeDirPath);

						_profileConfiguration = ProfileConfiguration.Open(_loggedUserContext.ProfileConfigurationFilePath,
						                                                  credentials.Login.ToLower());
						// A CryptoException from Reload is logged and posted to the GUI as a
						// background message, and the log-on carries on.
						_usedEncryptionProperties = new CryptingProperties(LoggedUserContext, _profileConfiguration);
						PackageCompressionFeature = new PackageCompressionFeature(logOnReturnInformation.CompressionAvaliable);
						try
						{
							_usedEncryptionProperties.Reload();
						}
						catch (CryptoException cryptoException)
						{
							Logger.WriteException(cryptoException);
							_guiProvider.PostBackgroundMessage(cryptoException);
						}
						// Needs both the profile configuration and _rsyncConnector, so it cannot
						// move above either. Later edits arrive through TransferLimitsChanged.
						DownloadLimitInBytesPerSecond = ProfileConfiguration.DownloadLimit * 1024;
						UploadLimitInBytesPerSecond = ProfileConfiguration.UploadLimit * 1024;
						ProfileConfiguration.TransferLimitsChanged += TransferLimitsChanged;
						// The chron master outlives single sessions, and its lambda is added only
						// when it is created. It receives true only while both links are alive.
						if (_chronMaster == null)
						{
							_chronMaster = new ChronMaster();
							ConnectionStateChanged += ((sender, e) => 
								_chronMaster.RespondToConnectionChanged(e.IsDataProviderAlive && e.IsRsyncAlive));
						}
						// Remote file-system access wraps the feed in a cache, and every
						// file-system handle of the session comes from the manager built on it.
						var webOnlineFeedAdapter = new CachedFileSystem(_webServices, LoggedUserContext);
						_handlesManager = new FileSystemHandlesManager(webOnlineFeedAdapter, LoggedUserContext);
						// One LockableDatabase wrapper is shared by the synchronization database
						// and both backup creation handles further down. The main backup handle
						// opens the same synchronization database file.
						var loggedUserDatabaseWrapper = new LockableDatabase();
						var dbCreationHandle =
							new LocalDatabaseCreationHandle(loggedUserDatabaseWrapper, _loggedUserContext.SynchronizationDatabaseFilename,
							                                _profileConfiguration.SynchronizationDatabaseVersion);
						var connectionProvider = new SQLiteConnectionProvider(dbCreationHandle.PathToDatabase);
						_synchronizationDatabase = PrepareSynchronizationDatabase(_guiDispatcher, connectionProvider,
						                                                          dbCreationHandle, credentials.Sid);
						// The creation handle may bring the stored schema to another version, and
						// the version it ended on is written back, so the next log-on starts from
						// it. The crash-recovery and backup databases follow the same pattern.
						_profileConfiguration.SynchronizationDatabaseVersion = dbCreationHandle.PreparedDatabaseVersion;
						var synchronizationHandlesManager = new SynchronizationDatabaseHandlesManager(_synchronizationDatabase);
						// The store encrypts with the IV and key from the resources and keeps its
						// data in the synchronization database, so that database must exist first.
						_credentialsStore = new CredentialsStore(IBardCore.Resource.CredentialsEncryptionIV, IBardCore.Resource.CredentialsEncryptionKey,
						                                         _synchronizationDatabase);
						_accessManager = new SourceAccessManager(LoggedUserContext, _credentialsStore,
						                                         _profileConfiguration, _synchronizationDatabase);
						var queriesFacade = new UserQueriesFacade(_handlesManager, _guiDispatcher, _synchronizationDatabase,
						                                          _webServices, logOnReturnInformation, _accessManager, LoggedUserContext);
						// While the profile has no default backup folder, it takes the full remote
						// path of the user's root. The root handle is disposed right after.
						if (string.IsNullOrEmpty(_profileConfiguration.DefaultBackupFolder))
						{
							using (IFileSystemHandle handle = queriesFacade.GetUserRootHandle())
							{
								_profileConfiguration.DefaultBackupFolder = handle.GetRemotePath().FullPath;
							}
						}
						// Created before the schedule facade, because PrepareSchedulesFacade hands
						// it to the Windows schedule store and the facade. Its Initialize call
						// comes much later.
						_sqlServerBackup = new SQLServerBackupFeature(logOnReturnInformation.DatabaseBackupAvailable);
						var crashRecoveryDBCreationHandle =
							new LocalDatabaseCreationHandle(new LockableDatabase(), _loggedUserContext.CrashRecoveryFilePath,
							                                _profileConfiguration.CrashRecoveryDatabaseVersion);
						_crashRecoveryManager = new CrashRecoveryManager(crashRecoveryDBCreationHandle, LoggedUserContext);
						_profileConfiguration.CrashRecoveryDatabaseVersion = crashRecoveryDBCreationHandle.PreparedDatabaseVersion;
						// The decorators take encryption settings through CryptingProperties, so
						// this comes after the properties are reloaded.
						var streamDecoratorProviderFactory = new StreamDecoratorProviderFactory(CryptingProperties);
						var remoteActionsFactory = new RemoteActionsFactory(LoggedUserContext, streamDecoratorProviderFactory, PackageCompressionFeature);
						// Requires _synchronizationDatabase, _sqlServerBackup, _rsyncConnector and
						// _crashRecoveryManager to be set already. Credentials.Email is passed as
						// its login argument.
						_scheduleFacade = PrepareSchedulesFacade(remoteActionsFactory, _crashRecoveryManager, Credentials.Email,
						                                         logOnReturnInformation.ProfileHash);
						// Statistics are built and started before the transfer-tasks manager,
						// which is constructed with them.
						_statistics = new TransferTaskManagerStatistics(LoggedUserContext, _loggedUserContext.UserTransferLogsDir, _rsyncConnector, remoteActionsFactory, credentials);
						_statistics.Start();

						_transferTasksManager = new TransferTasksManager(LoggedUserContext, _guiDispatcher, _profileConfiguration, _crashRecoveryManager, _rsyncConnector, _statistics);
						// A history file left from an earlier run is removed; a failure goes only
						// to debug output.
						DeleteOldHistoryFileIfExists(_loggedUserContext.TransferTaskListHistoryFilePath);
						// VSS support is tried first; PrepareShadowCopyManager falls back to a
						// manager without it.
						_shadowManager = PrepareShadowCopyManager(true, _synchronizationDatabase,
						                                          _profileConfiguration, _statistics);
						// The access manager was built earlier without the shadow copy manager and
						// receives it only now.
						_accessManager.Initialize(_shadowManager);
						// The tasks factory, both recovery factories and the synchronization
						// manager depend on each other. The factories are built first and receive
						// the manager once it exists.
						var transferTasksFactory = new TransferTasksFactory(queriesFacade, _retryManager, _synchronizationDatabase,
						                                                    _guiDispatcher, synchronizationHandlesManager, remoteActionsFactory, _statistics, LoggedUserContext);
						var transferTasksRecoveryFactory = new TransferTasksRecoveryFactory(_accessManager, transferTasksFactory,
						                                                                    _transferTasksManager, _statistics, _guiDispatcher);
						_crashRecoveryManager.RegisterFactory(transferTasksRecoveryFactory);
						var synchronizationProcessRecoveryFactory = new SynchronizationProcessRecoveryInfoFactory();
						_crashRecoveryManager.RegisterFactory(synchronizationProcessRecoveryFactory);
						// The stub's lambdas read _handlesManager, _webServices,
						// _userActionsFacade, _userQueriesFacade and _rsyncConnector when they
						// run, not when the stub is built. _userActionsFacade and
						// _userQueriesFacade are assigned only further down in Start.
						_backgroundSynchronization =
							new SynchronizationManager(_accessManager, _credentialsStore, _synchronizationDatabase, TasksManager, transferTasksFactory,
							                           _statistics, synchronizationHandlesManager, _guiDispatcher, _crashRecoveryManager,
							                           synchronizationProcessRecoveryFactory, _chronMaster, _profileConfiguration,
							                           new RemoteActionsStub(remoteObj => _handlesManager.ObtainHandle(remoteObj),
							                                                 revisions => _webServices.GetFilesRevisionDifferences(revisions),
							                                                 (remoteObj, revision) => _userActionsFacade.DeleteFromIBardWithRevisionCheck(
							                                                 	GuiProviderContext.Empty, remoteObj, revision), fileName =>
							                                                 {
							                                                 	// Returns the remote file's checksum. It returns an
							                                                 	// empty string both when the file does not exist and
							                                                 	// when any step throws, so callers cannot tell the
							                                                 	// two apart.
							                                                 	try
							                                                 	{
							                                                 		if (!_userQueriesFacade.IsExists(fileName))
							                                                 		{
							                                                 			return "";
							                                                 		}
							                                                 		using (IFileSystemHandle fileSystemHandle = _userQueriesFacade.ObtainFileSystemHandle(fileName))
							                                                 		using (IRemoteActionSession session = _rsyncConnector.CreateNoTimeoutSingleActionSession())
							                                                 		{
							                                                 			// The server computes the hash by the element's
							                                                 			// database id over a single-action session without
							                                                 			// timeout; an id without value becomes 0.
							                                                 			long id = fileSystemHandle.GetElement().DatabaseId.GetValueOrDefault();
							                                                 			IGetFileChecksumAction action = remoteActionsFactory.CreateGetFileChecksumAction(id);
							                                                 			session.PerformAction(action);
							                                                 			return action.FileHash;
							                                                 		}
							                                                 	}
							                                                 	catch
							                                                 	{
							                                                 		return "";
							                                                 	}
							                                                 }), LoggedUserContext,
												   streamDecoratorProviderFactory);
						// Closes the cycle: the synchronization manager could only be built after
						// the factories, so they receive it now.
						transferTasksFactory.Initialize(_backgroundSynchronization);
						synchronizationProcessRecoveryFactory.SynchronizationManager = _backgroundSynchronization;
						transferTasksRecoveryFactory.SynchronizationManager = _backgroundSynchronization;
						// The execution manager works inside an "Execute Locally" folder in the
						// user's temporary directory.
						_executionManager = new IBardFilesExecutionManager(Path.Combine(_loggedUserContext.UserTemporaryDir, "Execute Locally"), _guiDispatcher, TasksManager);
						// Both handles carry the backup database version. The main one points at
						// the synchronization database file, and the old one at the former SQL
						// Server backup file, which RemoveOldDatabase deletes after migration.
						var mainLocalDatabaseCreationHandle =
							new LocalDatabaseCreationHandle(loggedUserDatabaseWrapper, _loggedUserContext.SynchronizationDatabaseFilename,
							                                _profileConfiguration.DatabaseBackupLocalDatabaseVersion);
						var oldDatabaseBackupLocalDatabaseCreationHandle =
							new LocalDatabaseCreationHandle(loggedUserDatabaseWrapper, _loggedUserContext.SQLServerBackupFilePath,
							                                _profileConfiguration.DatabaseBackupLocalDatabaseVersion);
						_sqlServerBackup.Initialize(mainLocalDatabaseCreationHandle, connectionProvider, 
						                            oldDatabaseBackupLocalDatabaseCreationHandle,
						                            _transferTasksManager, remoteActionsFactory, _retryManager, queriesFacade, _synchronizationDatabase,
						                            streamDecoratorProviderFactory, synchronizationHandlesManager, _guiDispatcher, _rsyncConnector, _crashRecoveryManager,
						                            PackageCompressionFeature, _scheduleFacade, _profileConfiguration, Credentials.Sid, _statistics, _accessManager, _credentialsStore,
													LoggedUserContext);
						// The version written back is the one the old-file handle ended on.
						_profileConfiguration.DatabaseBackupLocalDatabaseVersion = oldDatabaseBackupLocalDatabaseCreationHandle.PreparedDatabaseVersion;
						var userActionsFacade = new UserActionsFacade(_guiDispatcher, _crashRecoveryManager, synchronizationHandlesManager,
						                                              _synchronizationDatabase, _rsyncConnector, TasksManager, _statistics, queriesFacade,
						                                              transferTasksFactory, remoteActionsFactory, _webServices, _backgroundSynchronization,
						                                              _executionManager, new StreamDecoratorProviderFactory(CryptingProperties),
						                                              logOnReturnInformation, _accessManager, LoggedUserContext,
						                                              new LorvaRex.EventServer.SpringApiClient(_serversAddressing, _webServices, _webServices.GetUrlsByLang()));
						// Only from here on can the stub's delete lambda reach the actions facade
						// through the field.
						_userActionsFacade = userActionsFacade;

						_userQueriesFacade = queriesFacade;
						_taskManagementFacade = new TaskManagementFacade(_sqlServerBackup, _userQueriesFacade, _userActionsFacade, _webServices,
						                                                scheduleFacade: _scheduleFacade, guiDispatcher: _guiDispatcher,
							synchronizationDatabase: _synchronizationDatabase, crashRecoveryManager: _crashRecoveryManager, synchronizationDatabaseHandlesManager: synchronizationHandlesManager,
							rsyncConnector: _rsyncConnector, actionsFactory: remoteActionsFactory, synchronizationManager: _backgroundSynchronization, accessManager: _accessManager,
							credentialsStore: _credentialsStore, loggedUserContext: LoggedUserContext);
						// Runs after the facades exist because several factories take them. It
						// also attaches CrashRecoveryFailed and the loading-failure handler to
						// this manager.
						PrepareCrashRecoveryManager(_crashRecoveryManager, _synchronizationDatabase, queriesFacade, synchronizationHandlesManager,
						                            _rsyncConnector, _guiDispatcher, remoteActionsFactory, ScheduleFacade, _accessManager, _backgroundSynchronization);
						// The SQL Server backup recovery factories are registered only while the
						// feature is enabled, like the background task registration below.
						if (_sqlServerBackup.Enabled)
						{
							var databaseBackupTasksRecoveryFactory =
								new CymeVel.SQLServerDatabaseBackup.CrashRecovery.Factories.DatabaseBackupTasksRecoveryFactory(_sqlServerBackup.TasksFactory, _transferTasksManager,
								                                                                                             _guiDispatcher,
								                                                                                             _sqlServerBackup.BackgroundTask,
								                                                                                             _sqlServerBackup,
								                                                                                             _statistics,
								                                                                                             _accessManager);
							var deleteSQLServerDatabaseBackupRecoveryFactory = new SQLServerDatabaseBackupRecoveryFactory<DeleteSQLServerDatabaseBackupRecoveryInfo>(_sqlServerBackup);
							var editSQLServerDatabaseBackupRecoveryFactory = new SQLServerDatabaseBackupRecoveryFactory<EditSQLServerDatabaseBackupRecoveryInfo>(_sqlServerBackup);
							var addSQLServerDatabaseBackupRecoveryFactory = new SQLServerDatabaseBackupRecoveryFactory<AddSQLServerDatabaseBackupRecoveryInfo>(_sqlServerBackup);
							_crashRecoveryManager.RegisterFactory(databaseBackupTasksRecoveryFactory);
							_crashRecoveryManager.RegisterFactory(deleteSQLServerDatabaseBackupRecoveryFactory);
							_crashRecoveryManager.RegisterFactory(editSQLServerDatabaseBackupRecoveryFactory);
							_crashRecoveryManager.RegisterFactory(addSQLServerDatabaseBackupRecoveryFactory);
						}
						_synchronizationRemovalManager = new RemovedSynchronizationChronServant(LoggedUserContext, _webServices, _synchronizationDatabase,
						                                                                   _guiDispatcher, _taskManagementFacade, 
						                                                                   _userQueriesFacade, synchronizationHandlesManager, 
						                                                                   _backgroundSynchronization);
						_userMessagesManager = new UserMessagesChronServant(_userQueriesFacade, _guiDispatcher);
						_crashRecoveryBackgroundWorker = new CrashRecoveryChronServant(_crashRecoveryManager);
						// AgentStartHelper runs once with the synchronization manager, the
						// transfer-task recovery factory, the crash-recovery manager and three
						// servants, before those servants are registered and the chron master
						// starts.
						new AgentStartHelper(BackgroundSynchronization, transferTasksRecoveryFactory, _crashRecoveryManager,
						                     _synchronizationRemovalManager, _userMessagesManager, _crashRecoveryBackgroundWorker).Run();
						_chronMaster.RegisterServant(_crashRecoveryBackgroundWorker);
						_chronMaster.RegisterServant(_userMessagesManager);
						_chronMaster.RegisterServant(_synchronizationRemovalManager);
						_chronMaster.RegisterServant(_statistics.TransferStatisticsQSSN);
						_chronMaster.RegisterServant(_retryManager);
						if (_sqlServerBackup.Enabled)
						{
							_chronMaster.RegisterServant(_sqlServerBackup.BackgroundTask);
						}
						// Periodic work begins only after every servant of this session is
						// registered.
						_chronMaster.Start();
						var schedulesMigrator = new EnhencedSchedulesMigrationPerformer(_synchronizationDatabase, _sqlServerBackup.BackupConfiguration, _sqlServerBackup.OldBackupConfiguration,
						                                                                _scheduleFacade, _guiDispatcher, _webServices, _profileConfiguration, CredentialsStore,
						                                                                LoggedUserContext);
						// When Perform reports that schedules were converted, an extended message
						// is posted to the user.
						if (schedulesMigrator.Perform())
						{
							_guiProvider.PostUserMessage(new JalraNia.HighLevelLogic.GUI.CollectedError ("Harmonogramy z poprzedniej wersji aplikacji zostały automatycznie skonwertowane do aktualnej wersji. Prosimy o weryfikację nowo utworzonych harmonogramów.") {  MessageType_ = Utils.MessageType.Extended });
						}
						// The old backup database is deleted only after the migrator has used the
						// old configuration; a failure is logged and ignored.
						RemoveOldDatabase(oldDatabaseBackupLocalDatabaseCreationHandle);
						_synchronizationDatabase.InitializeDefaultValues(_scheduleFacade);
						if (_sqlServerBackup.Enabled)
						{
							schedulesMigrator.ValidateDBSchedule();
						}
						// A startup crash-recovery pass runs synchronously, before background
						// synchronization and the transfer sessions start.
						_crashRecoveryBackgroundWorker.DoImmediateWork(CrashRecoveryCycleType.Startup);
						_backgroundSynchronization.Start();
						_shadowManager.Initialize();
						TasksManager.StartTransferSessions();
						// Set only after every step above has succeeded, so an exception anywhere
						// leaves the facade logged off and reaches the catch.
						IsLogged = true;
						OnLogonStatusChanged(LogonStatus.LoggedIn);
						// A home directory from the server triggers the default two-way task
						// check; failures there are logged, not thrown.
						if (logOnReturnInformation.homeDirPath != null)
						{
							AddDefaultBackupTaskIfNecessary(logOnReturnInformation.homeDirPath);
						}
						if (ShowMigrationException)
						{
							CollectedError collectedError = new CollectedError(Language.Resource.ProfilesMigrationProblem, CollectedError.Subsystem.ClientAPI);
							collectedError.NotifyUser = true;
							collectedError.MessageType_ = Utils.MessageType.Extended;
							_guiProvider.PostUserMessage(collectedError);
						}
						// Added last. The next Start, through StopUnclosedServices, and Stop both
						// remove them.
						ConnectionStateChanged += DoCrashRecoveryOnConnectionRestored;
						ConnectionStateChanged += SetServersAvaliability;
					}
					catch (Exception)
					{
						// Cleans up whatever was built, reports LogonAborted and rethrows the
						// original exception.
						StopUnclosedServices();
						OnLogonStatusChanged(LogonStatus.LogonAborted);
						throw;
					}
			}
		}

		/// <summary>
		/// Makes sure the profile's sync folder has a two-way synchronization task, with no
		/// encryption and the default filter. Nothing happens when the local folder is already a
		/// synchronization root.
		/// </summary>
		private void AddDefaultBackupTaskIfNecessary(IBardVisualRemotePath remotePath)
		{
			if (remotePath == null)
			{
				return;
			}
			try
			{
				var backupFolder = IBardLocalPath.Wrap(_loggedUserContext.ProfileSyncPath);
				ISynchronizationRoot root;
				if (_synchronizationDatabase.TryToGetRootNode(backupFolder, out root))
				{
					return;
				}
				using (var remote = _userQueriesFacade.ObtainFileSystemHandle(remotePath))
				{
					// The remote counterpart is named after the local folder and placed directly
					// under the home path.
					IBardVisualRemotePath backupRemotePath = remote.GetRemotePath().Combine(backupFolder.GetFileName());
					if (!_userQueriesFacade.IsExists(backupRemotePath))
					{
						// No such remote folder yet: the task is added on the home-path handle
						// with the flag false.
						_taskManagementFacade.AddFilesTwoWaySynchronizationTasks(remote,
						                                                         new NewFilesBackupParams(EncryptionType.None, false, false, default(long?),
						                                                                                  _synchronizationDatabase.GetDefaultFilter().Id, false),
						                                                         GuiProviderContext.InteractiveGui, false, backupFolder);
					}
					else
					{
						using (IFileSystemHandle handle = _userQueriesFacade.ObtainFileSystemHandle(backupRemotePath))
						{
							// The remote folder already exists: the task is added on its own
							// handle with the flag true.
							_taskManagementFacade.AddFilesTwoWaySynchronizationTasks(handle,
						                                                         new NewFilesBackupParams(EncryptionType.None, false, false, default(long?),
						                                                                                  _synchronizationDatabase.GetDefaultFilter().Id, false),
						                                                         GuiProviderContext.InteractiveGui, true, backupFolder);
						}

					}
				}
			}
			catch (Exception e)
			{
				// Errors are logged with the user context and swallowed, because the log-on has
				// already been reported as successful.
				Logger.WriteException(_loggedUserContext, e);
			}
		}

		/// <summary>
		/// Disposes the old backup configuration, then deletes the old database file. Any failure
		/// in either step is only logged.
		/// </summary>
		private void RemoveOldDatabase(LocalDatabaseCreationHandle oldDatabaseBackupLocalDatabaseCreationHandle)
		{
			try
			{
				if (_sqlServerBackup.OldBackupConfiguration != null)
				{
					_sqlServerBackup.OldBackupConfiguration.Dispose();
				}
				File.Delete(oldDatabaseBackupLocalDatabaseCreationHandle.PathToDatabase);
			}
			catch (Exception e)
			{
				Logger.WriteException(e);
			}
		}

		/// <summary>
		/// Builds the Windows and RSync schedule stores and the facade over them, then registers
		/// the schedule-delete recovery factory on crManager, which Start passes as
		/// _crashRecoveryManager.
		/// </summary>
		private ScheduleFacade PrepareSchedulesFacade(RemoteActionsFactory remoteActionsFactory,
		                                              ICrashRecoveryManager crManager, string login, string userHash)
		{
			var triggerService = new TriggerNamingService(userHash);
			var triggerConverter = new TriggersConverter(triggerService);
			var windowsScheduleStore = new WindowsTasksPersistance(_synchronizationDatabase, _sqlServerBackup, triggerConverter, triggerService, login, userHash);
			var rsyncScheduleStore = new RsyncSchedulesPersistance(remoteActionsFactory, _rsyncConnector);
			var recoveryManager = _crashRecoveryManager;
			var scheduleFacade = new ScheduleFacade(_synchronizationDatabase, windowsScheduleStore, rsyncScheduleStore,
			                                        recoveryManager, _sqlServerBackup);
			var recoveryFactory = new ScheduleDeleteCrashRecoveryFactory(windowsScheduleStore, rsyncScheduleStore, scheduleFacade,
			                                                             LoggedUserContext);
			crManager.RegisterFactory(recoveryFactory);
			return scheduleFacade;
		}

		/// <summary>
		/// Removes the file if present; errors are written only to debug output, so log-on is never
		/// stopped by it.
		/// </summary>
		private void DeleteOldHistoryFileIfExists(string p)
		{
			try
			{
				if (File.Exists(p))
				{
					File.Delete(p);
				}
			}
			catch (Exception e)
			{
				Debug.WriteLine("Deleting history file failed " + e);
			}
		}

		private void SetServersAvaliability(object sender, ServersAvailabilityChangedEventArgs args)
		{
			ServersAvaliability = args;
		}

		/// <summary>
		/// Crash recovery on reconnect runs only when both links are alive, and is queued on the
		/// thread pool so the event raiser is not held up.
		/// </summary>
		private void DoCrashRecoveryOnConnectionRestored(object sender, ServersAvailabilityChangedEventArgs args)
		{
			if (args.IsDataProviderAlive && args.IsRsyncAlive)
			{
				ThreadPool.QueueUserWorkItem(a => _crashRecoveryBackgroundWorker.DoImmediateWork(CrashRecoveryCycleType.ConnectionRestored));
			}
		}

		/// <summary>
		/// Check if user's profile already exist in local drive  
		/// </summary>
		/// <param name="loginString">login string object</param>
		/// <param name="userEmail">user email</param>
		/// <param name="sid">user system login</param>
		/// <param name="userName">user name string object</param>
		public void CheckProfileDuplicate(string loginString, string userName, string userEmail, string sid)
		{
			_profileManager.CheckProfileDuplicate(loginString, userName, userEmail, sid);
		}

		/// <summary>
		/// An existing profile keeps its stored data and gets only the new password. A new profile
		/// is stored as given and is marked for GUI auto-login when setAsDefaultIfNoDefault is set
		/// and the SID has no default user yet.
		/// </summary>
		public void SavePassword(IB24Credentials newCredentials, bool setAsDefaultIfNoDefault)
		{
			var cr = _profileManager.GetProfile(newCredentials.Login, newCredentials.Sid);
			if (cr != null)
			{
				cr = new IB24Credentials(cr, newCredentials.Password);
			}
			else
			{
				cr = newCredentials;
				if (setAsDefaultIfNoDefault)
				{
					if (_profileManager.GetDefaultUser(newCredentials.Sid) == null)
					{
						cr.AutoLoginGui = true;
					}
				}
			}
			_profileManager.AddOrUpdateCredentials(cr);
		}

		public void RegisterProvider(IGuiProvider guiProvider)
		{
			_guiProvider.RegisterGuiProvider(guiProvider);
		}

		public void RegisterProvider(string guiProviderHostAddress)
		{
			// Activator.GetObject returns a remoting proxy for the address without contacting it,
			// so a wrong address first fails when GuiProvider is read.
			var gc = (IGuiServiceProvider)Activator.GetObject(typeof(IGuiServiceProvider), guiProviderHostAddress);
			_guiProvider.RegisterGuiProvider(gc.GuiProvider);
		}

		/// <summary>
		/// Builds the manager with VSS support. If loading VSS support fails, the error is posted
		/// and logged and a manager without it is returned, so the log-on continues.
		/// </summary>
		public ShadowCopyManager PrepareShadowCopyManager(bool featureModeOn, ISynchronizationDatabase synchroDatabase,
                                                         ProfileConfiguration config, IUploadTasksStatistics statistics)
        {
            try
            {
                return new ShadowCopyManager(LoggedUserContext, true, synchroDatabase, config, statistics, _guiDispatcher);
            }
            catch (JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions.VSSSupportLoadingException e)
            {
                _guiProvider.PostBackgroundMessage(e);
                Logger.WriteException(e);
                return new ShadowCopyManager(LoggedUserContext, false, synchroDatabase, config, statistics, _guiDispatcher);
            }
        }

		/// <summary>
		/// Best-effort teardown used at the start of Start, after a failed log-on and after a
		/// failed Stop. Each step has its own empty catch, so one failure cannot skip the rest. At
		/// the end the main session fields are cleared and IsLogged is false.
		/// </summary>
		private void StopUnclosedServices()
		{
			Logger.WriteText("Stopping unlosed services");
			try
			{
				if (_chronMaster != null && _chronMaster.IsStarted)
				{
					_chronMaster.Stop();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (_webServices != null)
				{
					_webServices.Logout();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (_shadowManager != null)
				{
					_shadowManager.Stop();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				ConnectionStateChanged -= DoCrashRecoveryOnConnectionRestored;
				ConnectionStateChanged -= SetServersAvaliability;
			}
			catch (Exception)
			{
			}
			try
			{
				if (_backgroundSynchronization != null)
				{
					_backgroundSynchronization.Stop();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				// Tasks are preserved before the manager shuts down, so the list is saved while it
				// is still intact.
				if (TasksManager != null)
				{
					TasksManager.TasksList.PreserveTasks();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (TasksManager != null)
				{
					TasksManager.Shutdown();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (_shadowManager != null)
				{
					_shadowManager.Stop();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (_sqlServerBackup != null)
				{
					_sqlServerBackup.Dispose();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (_crashRecoveryManager != null)
				{
					_crashRecoveryManager.Dispose();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (_userQueriesFacade != null)
				{
					_userQueriesFacade.Shutdown();
				}
			}
			catch (Exception)
			{

			}
			try
			{
				if (_statistics != null)
				{
					_statistics.Stop();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (ProfileConfiguration != null)
				{
					ProfileConfiguration.TransferLimitsChanged -= TransferLimitsChanged;
				}
			}
			catch (Exception)
			{
			}
			try
			{
				// Clearing these lets the next Start rebuild them from scratch.
				_sqlServerBackup = null;
				_userQueriesFacade = null;
				_backgroundSynchronization = null;
				_transferTasksManager = null;
				IsLogged = false;
			}
			catch (Exception)
			{
			}
			Logger.WriteText("Unlosed services Stopped");
		}

		/// <summary>
		/// Logs the session off under _loginLock. With logoutGui every GUI is told to log out
		/// first; without it the call is dropped while an interactive GUI still answers. Teardown
		/// unregisters the servants, logs out of the web service, stops transfers and services,
		/// disposes the databases, clears state and raises Logout.
		/// </summary>
		public void Stop(bool logoutGui)
		{
			Logger.WriteText("Stopping facade of user '{0}'", Credentials != null ? Credentials.Login : null);
			lock (_loginLock)
			{
				// A second call, or one made while logged off, only logs and returns.
				if (!IsLogged)
				{
					Logger.WriteText("Not logged in yet...");
					return;
				}
				try
				{
					if (logoutGui)
					{
						// Monitor locks are re-entrant, so the nested Stop that the comment below
						// describes can take _loginLock on this same thread.
						_guiDispatcher.GetGui(GuiProviderContext.AllGui).LogoutGui();
						// A GUI that no longer answers is unregistered there, and the last one gone
						// stops this facade on this thread: nothing is left to stop.
						if (!IsLogged)
						{
							return;
						}
					}
					else
					{
						if (_guiDispatcher.GetGui(GuiProviderContext.InteractiveGui).TryExternalGuiAlive())
						{
							Logger.WriteText("Gui alive. Logout aborted.");
							return;
						}
					}
					
					// Servants are unregistered before the services they drive are disposed, and
					// the chron master itself stops only afterwards.
					_chronMaster.UnregisterServant(_retryManager);
					_chronMaster.UnregisterServant(_crashRecoveryBackgroundWorker);
					_chronMaster.UnregisterServant(_userMessagesManager);
					_chronMaster.UnregisterServant(_synchronizationRemovalManager);
					_chronMaster.UnregisterServant(_statistics.TransferStatisticsQSSN);
					_chronMaster.UnregisterServant(_sqlServerBackup.BackgroundTask);
					_webServices.Logout();
					_shadowManager.Stop();
					ConnectionStateChanged -= DoCrashRecoveryOnConnectionRestored;
					ConnectionStateChanged -= SetServersAvaliability;
					TasksManager.TasksList.PreserveTasks();
					TasksManager.Shutdown();
					_shadowManager.Stop();
					_sqlServerBackup.Dispose();
					_crashRecoveryManager.Dispose();
					_backgroundSynchronization.Stop();
					_userQueriesFacade.Shutdown();
					_statistics.Stop();
					_chronMaster.Stop();
					_accessManager.Stop();
					_sqlServerBackup = null;
					_userQueriesFacade = null;
					_backgroundSynchronization = null;
					_transferTasksManager = null;
					_accessManager = null;
					ProfileConfiguration.TransferLimitsChanged -= TransferLimitsChanged;
					// Cleared before the Logout event, so handlers already see the facade logged
					// off.
					IsLogged = false;
					Logger.WriteText("Facade of user '{0}' IsLogged=false event notifying", Credentials.Login);
					OnLogonStatusChanged(LogonStatus.Logout);
					Logger.WriteText("Facade of user '{0}' stopped, event notified", Credentials.Login);
				}
				catch (Exception e)
				{
					// A failure partway through teardown is logged, the best-effort cleanup
					// handles the rest, and the exception is rethrown to the caller.
					Logger.WriteException(_loggedUserContext, e);
					StopUnclosedServices();
					throw;
				}
			}
		}

		/// <summary>
		/// Wraps database construction and only logs when the creation handle reports that the file
		/// was created from scratch.
		/// </summary>
		private static SQLiteSynchronizationDatabase PrepareSynchronizationDatabase(IGuiDispatcher guiProvider, SQLiteConnectionProvider connectionProvider,
			LocalDatabaseCreationHandle creationHandle, string userSid)
		{
			var db = new SQLiteSynchronizationDatabase(creationHandle, connectionProvider, userSid); 
			if (creationHandle.CreatedFromBegining)
			{
				Logger.WriteText(Language.Resource.AF_SynchronizationDatabaseNotFound);
			}
			return db;
		}

		/// <summary>
		/// Checks the new password's format locally before contacting the server. It then changes
		/// the password on the server, swaps Credentials and updates the stored profile if one
		/// exists. Any failure is rethrown as ChangePasswordException with the original as inner
		/// exception.
		/// </summary>
		public void ChangePassword(string oldPassword, string newPassword)
		{
			lock (_passwordChangeLock)
			{
				if (!IsPasswordCorrect(newPassword))
				{
					throw new ChangePasswordException(Language.Resource.PSF_IncorrectPasswordFormat);
				}
				try
				{
					var userCredentials = _webServices.GetUserCredentials();
					var sh = new Sha1HashToTextConverter();
					// Each hash covers the lowercased login or e-mail followed by the new
					// password; a null e-mail counts as empty.
					var p = sh.ComputeMessageHash(userCredentials.Login.ToLower() + newPassword);
					var pFromEmail = sh.ComputeMessageHash((userCredentials.Email ?? string.Empty).ToLower() + newPassword);
					IB24Credentials newCredentials = new IB24Credentials(Credentials, newPassword);
					// 020's form: the server keeps the password hashes (p, pFromEmail) itself.
					_webServices.ChangePassword(oldPassword, newPassword);
					// Credentials change only after the server accepted the new password, so a
					// failed call leaves the old ones.
					Credentials = newCredentials;
					var cr = _profileManager.GetProfile(newCredentials.Login, newCredentials.Sid);
					if (cr != null)
					{
						_profileManager.AddOrUpdateCredentials(new IB24Credentials(cr, newPassword));
					}
				}
				catch (Exception e)
				{
					throw new ChangePasswordException(e.Message, e);
				}
			}
		}

		/// <summary>
		/// Collects, for each of the four log names, up to two newest files from the shared data
		/// directory and up to two from the user's profile directory, each under a new name for the
		/// archive. It reads _loggedUserContext, so it needs a session.
		/// </summary>
		private LogCollection FindCurrentLogs()
		{
			var logs = new[]
			           	{
							CoreSettings.LogAgentFileName,
							CoreSettings.LogServiceFileName,
							CoreSettings.LogSQLRecoveryToolFileName,
							CoreSettings.LogAutoUpdateFileName
			           	};
			var result = new LogCollection();
			foreach (var lf in logs)
			{
				var fileName = Path.GetFileNameWithoutExtension(lf);
				var ext = Path.GetExtension(lf);
				// Accepts the base name, any number of "-digits" groups and the extension, so for
				// a log "svc.log" it matches "svc.log" and "svc-3.log". The pattern is not
				// anchored, so a name merely containing such a sequence also matches.
				var regex = new Regex(Regex.Escape(fileName) + @"(-\d+)*" + Regex.Escape(ext));
				var orderedGeneralFiles =
					Directory.GetFiles(CoreSettings.SharedDataDirectory)
						.Where(f => regex.IsMatch(Path.GetFileName(f))).OrderBy(File.GetLastWriteTime).Reverse().Take(2);
				int i = 0;
				foreach (var orderedGeneralFile in orderedGeneralFiles)
				{
					// Archive names number files by age: the newest shared "svc.log" becomes
					// "svc-0-general.log" and the next one "svc-1-general.log".
					result.Add(orderedGeneralFile, String.Format("{0}-{1}-general{2}", fileName, i, ext));
					i++;
				}
				var orderedUserFiles =
					Directory.GetFiles(_loggedUserContext.ProfileDirPath)
						.Where(f => regex.IsMatch(Path.GetFileName(f))).OrderBy(File.GetLastWriteTime).Reverse().Take(2);
				i = 0;
				foreach (var orderedUserFile in orderedUserFiles)
				{
					// User-profile copies get "-user" instead of "-general", so they never collide
					// with the shared ones.
					result.Add(orderedUserFile, String.Format("{0}-{1}-user{2}", fileName, i, ext));
					i++;
				}

			}
			return result;
		}

		public string PrepareLogsPack()
		{
			LogCollection logCollection = FindCurrentLogs();
			// The archive is written into the shared data directory under a timestamped name, and
			// its full path is returned.
			string logPack = Path.Combine(CoreSettings.SharedDataDirectory, "galraRix-logs-" + MathUtils.GetStringedTimestamp() + ".zip");
			FileUtils.CompressMultiZip(logPack, logCollection.PathsLogFile.ToArray(), logCollection.Names.ToArray());
			return logPack;
		}

		public void SendLogsReport(string comment)
		{
			// Windows scheduled tasks are written to the log first, so the logs gathered next
			// contain them. The report then carries the comment, the logs, the entry-assembly
			// version and the language.
			_scheduleFacade.ListWindowsTaskToLog();

			_userActionsFacade.AddReport(comment, FindCurrentLogs(), GetAssemblyVersion().ToString(), AppSettings.Default.Language);
		}

		private static bool IsPasswordCorrect(string password)
		{
			return Utils.Text.RegularExpressions.IsPasswordCorrect(password);
		}

		public IURLs GetUrlsByLang()
		{
			return _webServices.GetUrlsByLang();
		}

        /// <summary>
        /// Gets information about user account
        /// </summary>
        /// <returns>user account</returns>
        public JalraNia.RemoteCommunication.IAccount GetAccountInformation()
        {
            lock (_loginLock)
            {
                // Unlike most forwarders here, this one checks the session under _loginLock and
                // throws when logged off.
                if (!IsLogged)
                {
                    throw new InvalidOperationException("Not logged on");
                }
                return _userQueriesFacade.GetAccountInfo();
            }
        }

		public string GetNewestVersionNumber()
		{
			return _webServices.GetNewestLangVersion();
		}

		public ICollection<IUser> FindUsers(string login, string name, string surname, string city)
		{
			return _webServices.FindUsers(login, name, surname, city);
		}

		public ApplicationTrustLevel CanUseApi(string pathProcessImage, GuiProviderContext ctx)
		{
			// Without a GUI for the context, access is denied. Otherwise the GUI's window decides
			// and its answer is returned.
			if (_guiDispatcher.GetGui(ctx) == null)
			{
				// (020's ApplicationTrustLevel names GreenTrust nothing: no GUI of this user to ask, the administrator asks the next facade.)
				return ApplicationTrustLevel.Deny;
			}
			return _guiDispatcher.GetGui(ctx).ShowAnotherProcessUseAPIWindow(pathProcessImage);
		}

		internal bool IsCorporateAccount()
		{
			// Falls back to the e-mail when no login is set.
			var getLogin = Credentials.Login ?? Credentials.Email; 
			return _webServices.IsCorporateAccount(getLogin);
		}
		internal event EventHandler<LogonStatusEventArgs> LogonStatusChanged;

		void OnLogonStatusChanged(LogonStatus e)
		{
			// Same local-copy pattern as OnGuiStatusChanged; handlers run synchronously on the
			// caller's thread, still inside _loginLock when raised from Start or Stop.
			EventHandler<LogonStatusEventArgs> handler = LogonStatusChanged;
			if (handler != null) handler(this, new LogonStatusEventArgs { Status = e });
		}

		internal bool HasInteractiveGui(GuiProviderContext guiProviderContext)
		{
			return _guiProvider.HasInteractiveGui(guiProviderContext);
		}
	}
}
