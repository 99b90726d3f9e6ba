/*
 * Runs a self-updating host. Compose loads the updater configuration, picks the installed version
 * folder to run and fills the version details sent with update checks. Play then opens a
 * named-pipe WCF service, launches the hosted application with that service's address and this
 * process id, and starts a periodic update timer. Update checks from the timer, the console or
 * service requests all pass through CheckForUpdate, which lets one check run at a time and hands
 * any manifest found to a callback that may start a download. Updater events then move the
 * HostingProcessService state through Downloading, Activating and the activated states, and a
 * successful activation rewrites the configuration with the new version path or the major upgrade
 * installer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using galraRix.Shared.Messages;
using Microsoft.ApplicationBlocks.Updater;

namespace galraRix.Bootstrapper.Service
{
	/// <summary>
	/// Conductor of the service
	/// </summary>
	internal class Conductor : IDisposable
	{
		#region Fields
		/// <summary>
		/// Guards replacement of _checkUpdateTimer, because SetUpdateTimer is reached from Play,
		/// from timer callbacks, from service events and from update callbacks.
		/// </summary>
		private readonly object _checkUpdateTimerLock = new object();
		// ReSharper disable once InconsistentNaming
		// ReSharper disable HeuristicUnreachableCode
		private readonly object _updateSync = new object();
		// ReSharper restore HeuristicUnreachableCode
		private readonly ApplicationHost _bootstrapper = new ApplicationHost();
		/// <summary>
		/// Sent with every update check. CurrentVersion is filled in Compose and refreshed after
		/// each restart of the hosted application.
		/// </summary>
		private readonly VersionInfromation _vi = new VersionInfromation();

		/// <summary>
		/// The trace source is named after this namespace, so its listeners are configured under
		/// that name.
		/// </summary>
		private static readonly TraceSource _trace = new TraceSource(typeof (Conductor).Namespace);
		/// <summary>
		/// Default period of the check timer. It is also set again whenever a download begins.
		/// </summary>
		private static readonly TimeSpan _checkUpdateTimeSpan = TimeSpan.FromMinutes(30);

		private Timer _checkUpdateTimer;
		private ApplicationUpdaterManager _updater;
		private ServiceHost _serviceHost;
		private AutoUpdaterConfig _config;
		private bool _composed;
		/// <summary>
		/// Set just before a download begins. While it is true, both the timer callback and
		/// CheckForUpdate return at once, so downloads never overlap. The activation-completed,
		/// error and abort handlers clear it.
		/// </summary>
		private bool _updateInProgress;
		private HostingProcessService _service;
		private EventWaitHandle _restartEvent;
		private EventWaitHandle _remotingEvent;
		/// <summary>
		/// This is static and holds the last message from the updater, so the same message is
		/// logged only once in a row.
		/// </summary>
		private static string _lastMessage;
		private string _lastErrorMessage;
		private static HostingProcessState _previousStateToRecover;
		/// <summary>
		/// Starts as an empty non-null Version, so the first check that finds nothing is logged.
		/// Null means the last check found no manifest.
		/// </summary>
		private Version _lastCheckVersionFound = new Version();
		#endregion

		#region Properties

		internal HostingProcessService Service
		{
			get
			{
				return _service;
			}
		}

		/// <summary>
		/// The named event is created on first use and kept for the object's lifetime. It is reset
		/// when a restart is requested and set again once the hosted application has been launched
		/// or restarted.
		/// </summary>
		private EventWaitHandle RestartEvent
		{
			get
			{
				if (_restartEvent == null)
				{
					_restartEvent = SystemHelpers.CreateCommonEvent("Global\\_restartiBardEvent");
				}
				return _restartEvent;
			}
		}

		/// <summary>
		/// Reset just before a restart of the hosted application.
		/// </summary>
		private EventWaitHandle RemotingEvent
		{
			get
			{
				if (_remotingEvent == null)
				{
					_remotingEvent = SystemHelpers.CreateCommonEvent("Global\\1IB24RemotingReady1");
				}
				return _remotingEvent;
			}
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Free resources
		/// </summary>
		public void Dispose()
		{
			// Dispose releases only the host and the timer. Stop is what exits the hosted
			// application.
			if (_serviceHost != null)
			{
				_serviceHost.Close();
				_serviceHost = null;
			}
			if (_checkUpdateTimer != null)
			{
				_checkUpdateTimer.Dispose();
				_checkUpdateTimer = null;
			}
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Public Method
		/// <summary>
		/// Compose the service
		/// </summary>
		public void Compose()
		{
			// Makes the relative paths such as @".\" used below resolve against the folder of this
			// executable, whatever the starting directory was.
			Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			_trace.TraceInformation("Composing. Auto updater version: " + SystemHelpers.MyVersion);

			// These handlers are attached before SetupEvents adds its own in Play. When a download
			// completes, both UpdaterDownloadCompletedActivate and the handler that clears the
			// last error message run.
			_updater = ApplicationUpdaterManager.GetUpdater("galraRix");
			_updater.DownloadCompleted += UpdaterDownloadCompletedActivate;
			_updater.ActivationCompleted += UpdaterActivationCompleted;

			_trace.TraceEvent(TraceEventType.Verbose, 0, "Reading configuration");
			var configIsNew = LoadConfig();

			// obsłuż old galraRix bez autoupdater
			var newPath = string.IsNullOrEmpty(_config.Path);
			// The path falls back to the default when it is empty, when the config was just
			// created, or when this executable is newer than the version in the configured path.
			// IsAfterMajorUpgrade runs only when the first two tests are false, so an empty path
			// never reaches its ArgumentException.
			if (newPath || configIsNew || IsAfterMajorUpgrade())
			{
				_config.Path = SystemHelpers.GetDefaultPath(@".\");
				_config.MajorUpgrade = null;
				_config.MajorUpgradeVersion = null;
			}

			// If the configured folder is missing, the newest version found under the current
			// directory is used instead. With no version at all, composing fails and Play cannot
			// start.
			if (!Directory.Exists(Path.GetFullPath(_config.Path)))
			{
				var ver = SystemHelpers.LookupForNewestVersion(@".\");
				if (ver != null)
				{
					_config.Path = ver.ToString();
				}
				else
				{
					throw new FileNotFoundException("No galraRix version found");
				}
			}

			if (!String.IsNullOrEmpty(_config.MajorUpgrade))
			{
				_trace.TraceInformation("Major upgrade found " + _config.MajorUpgrade);
			}

			// For example, OS version 6.1.7601.0 gives "Windows/6.1.7601.0".
			Version osVersion = Environment.OSVersion.Version;
			_vi.Sid = SystemHelpers.MachineSid;
			_vi.Product = "galraRix";
			_vi.Lang = "pl";
			_vi.OS = String.Format("Windows/{0}.{1}.{2}.{3}", osVersion.Major, osVersion.Minor, osVersion.Build,
			                       osVersion.Revision);
			_vi.Architecture = SystemHelpers.Is64BitOperatingSystem() ? "x64" : "x86";
			_vi.Beta = _config.AcceptBetaUpdates;
			// Falls back to this executable's own version when the folder name holds none.
			_vi.CurrentVersion = SystemHelpers.GetVersionFromPath(_config.Path) ?? SystemHelpers.MyVersion;
			_trace.TraceInformation(_vi.CurrentVersion.ToString());

			// Must run after the path is settled, because the executable path is built from Path
			// and ServiceEntryPoint.
			UpdateBootstrapperPathToExecutable();

			_composed = true;
		}

		/// <summary>
		/// Play the sevice
		/// </summary>
		public void Play()
		{
			// Play composes on demand, so calling Compose first is optional.
			if (!_composed)
			{
				_trace.TraceEvent(TraceEventType.Verbose, 0, "Conductor: Jam session!");
				Compose();
			}

			_trace.TraceInformation("Playing");

			// create remoting service
			var serviceUri = new Uri("net.pipe://localhost/hostingProcessService/" + Guid.NewGuid());

			// A major upgrade stored by an earlier activation makes the service start in
			// MActivated, otherwise it starts in Idle. The state is first set to None because the
			// transition table accepts only these two targets from None.
			var majorUpgradeAvailable = !String.IsNullOrEmpty(_config.MajorUpgrade);
			var service = new HostingProcessService
				{
				AutoDownload = _config.ConductAU,
				State = { State = HostingProcessState.None },
				};
			SetServiceState(service, majorUpgradeAvailable
			                         	? HostingProcessState.MActivated
			                         	: HostingProcessState.Idle);
			service.MajorUpgradePath = _config.MajorUpgrade;

			// Only in MActivated is the stored upgrade version parsed. new Version throws if that
			// string is null or malformed.
			if (IsMajorVersionApplied(service))
			{
				service.State.NewestVersion = new Version(_config.MajorUpgradeVersion);
			}

			// Handlers are attached before the host opens, so no client request arrives before
			// they are in place.
			SetupEvents(service);

			// The instance is passed to ServiceHost, so every client call is served by this one
			// service object.
			_serviceHost = new ServiceHost(service, serviceUri);
			_serviceHost.Open();
			_trace.TraceEvent(TraceEventType.Verbose, 0, "Opened ServiceHost on " + serviceUri);

			// Records the current path as the last one that ran and saves the config before the
			// application is launched.
			UpdateLastSuccessfulExecutionPath(_config);

			// Cancels and then resumes pending updater work. Failures of either call are ignored.
			CleanupOldUpdates();

			// Stored before the launch and the timer, because CheckForUpdate writes to
			// _service.State.
			_service = service;

			// The hosted application gets this process id and the pipe address on its command
			// line.
			_bootstrapper.ExecuteApplication("-hostProcess:" + Process.GetCurrentProcess().Id + " -hostingProcessServiceUri:" + serviceUri);

			// Creates the timer only when ConductAU is on, as SetUpdateTimer checks.
			SetUpdateTimer(_checkUpdateTimeSpan);

			_trace.TraceInformation("RestartEvent.Set()");
			RestartEvent.Set();

			SystemHelpers.RemoveOldVersions(_config);
		}

		public void Stop()
		{
			// Exits the hosted application first, then closes the service host. The update timer
			// is left running.
			_bootstrapper.Exit();
			if (_serviceHost != null)
			{
				_serviceHost.Close();
				_serviceHost = null;
			}
			_service = null;
		}

		public event EventHandler<EventArgs> Stopped;

		/// <summary>
		/// The callback runs inside CheckForUpdate's lock, and an exception it throws is traced
		/// there. With ConductAU off and no forced download, only NewestVersion is updated.
		/// forceDownload also skips the CanDownloadNow test.
		/// </summary>
		public void CheckUpdateAndDownload(bool forceDownload)
		{
			CheckForUpdate(delegate (Manifest manifests)
			{
				if (!_config.ConductAU && !forceDownload) // no AU should use galraRixUpdater tool
				{
					return;
				}

				_trace.TraceEvent(TraceEventType.Verbose, 0, manifests.Description);

				try
				{
					manifests.Apply = true;
					if (!forceDownload && !manifests.CanDownloadNow)
					{
						// When the manifest says it is not time to download yet, the timer is
						// moved to the manifest's retry interval instead of the default.
						SetUpdateTimer(manifests.DownloadRetryTimeSpan);
						return;
					}

					SetUpdateTimer(_checkUpdateTimeSpan); // next check in half an hour if we are downloading yet
					// Set before BeginDownload, so a timer tick during the download returns early.
					_updateInProgress = true;

					SetServiceState(Service, HostingProcessState.Downloading);

					_trace.TraceEvent(TraceEventType.Verbose, 0, "Downloading task from " + manifests.Files.Base);
					foreach (FileManifest file in manifests.Files)
					{
						_trace.TraceEvent(TraceEventType.Verbose, 0, file.Source);
					}
					_updater.BeginDownload(manifests);
				}
				catch
				{
					_updateInProgress = false;
					// Puts the state back to Idle before the exception is rethrown to
					// CheckForUpdate.
					RecoverErrorState(_service);
					throw;
				}
			});
		}

		/// <summary>
		/// Sets the update timer.
		/// </summary>
		/// <param name="updateTime">The update time.</param>
		private void SetUpdateTimer(TimeSpan updateTime)
		{
			lock (_checkUpdateTimerLock)
			{
				if (_checkUpdateTimer != null)
				{
					_checkUpdateTimer.Dispose();
					_checkUpdateTimer = null;
				}

				if (_config.ConductAU)
				{
					// The same span serves as both the first delay and the period. With ConductAU
					// off, no timer exists after this call.
					_checkUpdateTimer = new Timer(CheckUpdateAndDownload, null, updateTime, updateTime);
				}
			}
		}

		#endregion

		#region Private Method

		/// <summary>
		/// Marks a found version only when the state is Idle. Every other state is left unchanged.
		/// </summary>
		public void CheckForNewVersion()
		{
			CheckForUpdate(delegate
			{
				if (Service.State.State == HostingProcessState.Idle)
				{
					SetServiceState(Service, HostingProcessState.VersionAvaliable);
				}
			});
		}

		/// <summary>
		/// Loads the configuration
		/// </summary>
		/// <returns>is config new?</returns>
		private bool LoadConfig()
		{
			bool configIsNew;
			if (File.Exists(AutoUpdaterConfig.ConfigFilePath))
			{
				_config = AutoUpdaterConfig.Load();
				configIsNew = false;
			}
			else
			{
				_config = AutoUpdaterConfig.Create();
				configIsNew = true;
			}

			return configIsNew;
		}

		/// <summary>
		/// Determines whether [is after major upgrade]
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if [is after major upgrade]; otherwise, <c>false</c>.
		/// </returns>
		private bool IsAfterMajorUpgrade()
		{
			// Throws when no version can be read from the configured path name.
			Version verFromPath = SystemHelpers.GetVersionFromPath(_config.Path);
			if (verFromPath == null)
			{
				throw new ArgumentException("verFromPath == null");
			}
			// True when this executable is newer than the configured version folder.
			return SystemHelpers.MyVersion > verFromPath;
		}

		/// <summary>
		/// Updates the bootstrapper path to executable.
		/// </summary>
		private void UpdateBootstrapperPathToExecutable()
		{
			_bootstrapper.PathToExecutable = Path.Combine(_config.Path, _config.ServiceEntryPoint);
		}

		/// <summary>
		/// Checks for update
		/// </summary>
		/// <param name="manifestFoundAction"></param>
		private void CheckForUpdate(Action<Manifest> manifestFoundAction)
		{
			// This is a non-blocking try. A check that arrives while another one runs is dropped,
			// not queued.
			bool lockWasTaken = Monitor.TryEnter(_updateSync);
			if (!lockWasTaken)
			{
				return;
			}
			try
			{
				if (_updateInProgress)
				{
					return;
				}

				string message;
				var manifests = _updater.CheckForUpdate(_vi, out message);
				// Needs Play to have stored _service. Before that, the resulting exception is
				// caught and traced below.
				_service.State.LastCheck = DateTime.Now;

				if (manifests == null)
				{
					if (_lastCheckVersionFound != null)
					{
						_trace.TraceData(TraceEventType.Verbose, 0, "No applicable manifests found");
						_lastCheckVersionFound = null;
					}

					// uzgodnij log
					if (message != _lastMessage)
					{
						_lastMessage = message;
						if (!String.IsNullOrEmpty(message))
						{
							_trace.TraceData(TraceEventType.Verbose, 0, message);
						}
					}
				}
				else
				{
					// new Version throws on a malformed manifest version, and that exception is
					// caught below.
					_service.State.NewestVersion = new Version(manifests.Version);

					// uzgodnij log
					bool versionFoundTheSame = _lastCheckVersionFound == _service.State.NewestVersion;
					if (!versionFoundTheSame)
					{
						_lastCheckVersionFound = _service.State.NewestVersion;
						_trace.TraceInformation("Newest version is " + manifests.Version);
					}

					// The callback runs only when a manifest was found.
					if (manifestFoundAction != null)
					{
						manifestFoundAction(manifests);
					}
				}
			}
			catch (Exception ex)
			{
				// Every exception, including one from the callback, is traced and swallowed, so a
				// timer tick never throws.
				_trace.TraceEvent(TraceEventType.Error, 0, ex.ToString());
			}
			finally
			{
				Monitor.Exit(_updateSync);
			}
		}

		#region UpdateServer Events

		/// <summary>
		/// Sets the state of the service.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <param name="newState">New state of the service.</param>
		private static void SetServiceState(HostingProcessService service, HostingProcessState newState)
		{
			// Setting the same state is a no-op and leaves DownloadProgress as it was.
			if (service.State.State == newState)
			{
				// State is the same, nothig to do here
				return;
			}

			bool validTransition = false;

			// state transitions validation:
			switch (service.State.State)
			{
				// Allowed moves: None to Idle or MActivated; Idle to Downloading or
				// VersionAvaliable; Downloading to Activating or VersionAvaliable; Activating to
				// VersionAvaliable, VActivated or MActivated; VActivated to Downloading,
				// VersionAvaliable or Idle; MActivated and VersionAvaliable only to Downloading.
				case HostingProcessState.None:
					validTransition = newState == HostingProcessState.Idle ||
							newState == HostingProcessState.MActivated;
					break;
				case HostingProcessState.Idle:
					validTransition = newState == HostingProcessState.Downloading ||
							newState == HostingProcessState.VersionAvaliable;
					break;
				case HostingProcessState.Downloading:
					validTransition = newState == HostingProcessState.Activating ||
							newState == HostingProcessState.VersionAvaliable;
					break;
				case HostingProcessState.Activating:
					validTransition = newState == HostingProcessState.VersionAvaliable ||
							newState == HostingProcessState.VActivated ||
							newState == HostingProcessState.MActivated;
					break;
				case HostingProcessState.VActivated:
					validTransition = newState == HostingProcessState.Downloading ||
							newState == HostingProcessState.VersionAvaliable ||
							newState == HostingProcessState.Idle;
					break;
				case HostingProcessState.MActivated:
					validTransition = newState == HostingProcessState.Downloading;
					break;
				case HostingProcessState.VersionAvaliable:
					validTransition = newState == HostingProcessState.Downloading;
					break;
			}

			// A move outside the table is only traced as an error. The new state is still applied
			// below.
			if (!validTransition)
			{
				string errorMessage = String.Format("Unknown state transition: {0} to {1}",
				                                    service.State.State.ToString(), newState);
				_trace.TraceEvent(TraceEventType.Error, 0, errorMessage);
			}

			if (service.State.State == HostingProcessState.Downloading)
			{
				_previousStateToRecover = service.State.State;
			}
			// Each real change resets progress to 0.
			service.State.DownloadProgress = 0;
			service.State.State = newState;
		}

		/// <summary>
		/// Recovers the previous state.
		/// </summary>
		/// <param name="service">The service.</param>
		private static void RecoverErrorState(HostingProcessService service)
		{
			// The service always recovers to Idle, whether or not a previous state was recorded.
			SetServiceState(service, HostingProcessState.Idle);
			// Resets progress again, because SetServiceState returns early and leaves progress
			// unchanged when the state is already Idle.
			service.State.DownloadProgress = 0;
		}

		/// <summary>
		/// Determines whether [is major version applied] [the specified service].
		/// </summary>
		/// <param name="service">The service.</param>
		/// <returns>
		/// 	<c>true</c> if [is major version applied] [the specified service]; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsMajorVersionApplied(HostingProcessService service)
		{
			return service.State.State == HostingProcessState.MActivated;
		}

		/// <summary>
		/// Cleanups the old updates.
		/// </summary>
		private void CleanupOldUpdates()
		{
			try
			{
				_updater.CancelPendingUpdates();
			}
			catch
			{
				// Meh
			}
			try
			{
				_updater.ResumePendingUpdates();
			}
			catch
			{
				// meh
			}
		}

		/// <summary>
		/// Updates the last successful execution path.
		/// </summary>
		/// <param name="config">The config.</param>
		private static void UpdateLastSuccessfulExecutionPath(AutoUpdaterConfig config)
		{
			// Saves the whole config, so any other pending changes to it are written too.
			config.LastSuccessfulExecutionPath = config.Path;
			config.Save();
		}

		private void SetupEvents(HostingProcessService service)
		{
			// propagacja zdarzeń z service do update'a configu

			service.PropertyChanged += delegate
				{
					// Any property change copies AutoDownload into the config and rebuilds the
					// timer, so switching AutoDownload starts or stops the periodic checks.
					_config.ConductAU = service.AutoDownload;
					SetUpdateTimer(_checkUpdateTimeSpan);
					_config.Save();
				};

			service.CheckAndDownloadNowAction += delegate
			                                     	{
			                                     		CheckUpdateAndDownload(true);
			                                     	};

			service.RestartRequested += delegate
				{
					_trace.TraceInformation("RestartRequest");
					// Resetting the named event lets waiters see that a restart is pending until
					// RestartEvent.Set runs after the restart.
					RestartEvent.Reset();
				};

			service.RestartNowRequested += delegate
				{
					_trace.TraceInformation("RestartNow");

					// Picks up a Path that an activation may have changed since Compose.
					UpdateBootstrapperPathToExecutable();


					// For a major upgrade the hosted application is stopped and Stopped is raised
					// instead of restarting, which ends the console loop in Program.
					if (IsMajorVersionApplied(service))
					{
						_bootstrapper.Exit();
						OnStopped();
						return;
					}

					_trace.TraceInformation("RemotingEvent.Reset()");
					RemotingEvent.Reset();
					_bootstrapper.Restart();

					UpdateLastSuccessfulExecutionPath(_config);

					SetServiceState(Service, HostingProcessState.Idle);
					service.State.NewestVersion = null;
					// Reads the version from the new path. Unlike Compose, there is no fallback
					// here, so the assertion fires if the path holds no version.
					_vi.CurrentVersion = SystemHelpers.GetVersionFromPath(_config.Path);
					Trace.Assert(_vi.CurrentVersion != null, "_vi.CurrentVersion != null");
					_trace.TraceInformation("RestartEvent.Set()");
					RestartEvent.Set();

					// ibard powinien wystartować i LastSuccessfulExecutionPath powinien być aktualny
					SystemHelpers.RemoveOldVersions(_config);
				};

			_updater.DownloadCompleted
				+= delegate
				   	{
				   		_lastErrorMessage = null;
				   	};

			_updater.DownloadStarted +=
				delegate
					{
						_trace.TraceEvent(TraceEventType.Verbose, 0, "DownloadStarted");
						SetServiceState(Service, HostingProcessState.Downloading);
					};

			_updater.DownloadProgress +=
				delegate(object state, DownloadProgressEventArgs args)
					{
						// When the total is unknown, progress is reported as complete.
						if (args.BytesTotal == 0)
						{
							// total nieznany
							service.State.DownloadProgress = 100;
							return;
						}

						// For example, 512 of 2048 bytes gives 0.25 * 100 = 25.
						service.State.DownloadProgress = (int) ((float) args.BytesTransferred/args.BytesTotal*100);
					};

			_updater.DownloadError += (state, args) =>
				{
					if (args.Exception != null)
					{
						// The full exception is traced only when its message differs from the
						// previous error. Repeats get a short verbose line. DownloadCompleted
						// clears the stored message.
						if (args.Exception.Message != _lastErrorMessage)
						{
							TraceException(args.Exception);
						}
						else
						{
							_trace.TraceEvent(TraceEventType.Verbose, 0, "DownloadError: " + _lastErrorMessage);
						}

						_lastErrorMessage = args.Exception.Message;
					}

					RecoverErrorState(service);
					_updateInProgress = false;
				};

			_updater.ActivationError += (state, args) =>
				{
					TraceException(args.Exception);

					RecoverErrorState(service);
					_updateInProgress = false;
				};

			_updater.ActivationCompleted += (state, args) =>
				{
					// A major upgrade moves the state to MActivated, which later makes RestartNow
					// stop the application instead of restarting it.
					var state2 = args.Manifest.IsMajorUpgrade
					            	? HostingProcessState.MActivated
					            	: HostingProcessState.VersionAvaliable;
					SetServiceState(Service, state2);
					service.MajorUpgradePath = _config.MajorUpgrade;
				};

			_updater.ActivationInitializationAborted += (state, args) =>
				{
					_trace.TraceEvent(TraceEventType.Error, 0, "ActivationInitializationAborted");
					RecoverErrorState(service);
					_updateInProgress = false;
				};

			_updater.PendingUpdatesDetected += (state, args) =>
				{
					_trace.TraceEvent(TraceEventType.Verbose, 0, "PendingUpdatesDetected");
					// Pending updates found by the updater are always cancelled.
					_updater.CancelPendingUpdates();
				};
		}
		#endregion
		#endregion

		/// <summary>
		/// Timer callback. It skips the tick during a download and, with ConductAU off, only checks
		/// for a version without downloading.
		/// </summary>
		private void CheckUpdateAndDownload(object state)
		{
			if (_updateInProgress)
			{
				return;
			}

			if (_config.ConductAU)
			{
				CheckUpdateAndDownload(false);
			}
			else
			{
				CheckForNewVersion();
			}
		}

		private static void TraceException(Exception exception)
		{
			if (exception != null)
			{
				_trace.TraceEvent(TraceEventType.Error, 0, exception.ToString());
			}
			else
			{
				_trace.TraceInformation("unknown error occured at " + new StackTrace());
			}
		}

		private void OnStopped()
		{
			if (Stopped != null)
			{
				Stopped(this, EventArgs.Empty);
			}
		}

		#region Updater Events
		/// <summary>
		/// Event handler for update server (has to run local updater)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdaterDownloadCompletedActivate(object sender, ManifestEventArgs e)
		{
			// Activation starts at once after each completed download.
			_trace.TraceInformation("Download completed for manifest {0}. Starting activation.", e.Manifest.ManifestId);

			SetServiceState(Service, HostingProcessState.Activating);
			try
			{
				_updater.Activate(e.Manifest);
			}
			catch (Exception ex)
			{
				_updateInProgress = false;
				_trace.TraceInformation("Application of manifest: {0} failed ", e.Manifest.ManifestId);
				_trace.TraceEvent(TraceEventType.Error, 0, ex.ToString());
			}
		}

		private void UpdaterActivationCompleted(object sender, ActivationCompleteEventArgs e)
		{
			try
			{
				_trace.TraceInformation("Activation completed for manifest {0} with {1}", e.Manifest.ManifestId,
				                        e.Success ? "success" : "no success");
				if (e.Success)
				{
					// bez restartu
					if (e.Manifest.IsMajorUpgrade)
					{
						_config.MajorUpgrade = null; // w razie nieznalezienia nazwy
						string name = null;
						// The installer is the first file whose extension is .msi or .exe, in any
						// letter case. Only its file name is kept and joined to the manifest's
						// location.
						foreach (FileManifest file in e.Manifest.Files)
						{
							var extension = Path.GetExtension(file.Source);
							if (extension == null)
							{
								continue;
							}
							var extensionUpper = extension.ToUpperInvariant();
							if (extensionUpper.Equals(".MSI") || extensionUpper.Equals(".EXE"))
							{
								name = Path.GetFileName(file.Source);
								break;
							}
						}
						if (name == null)
						{
							// Caught below and traced. MajorUpgrade stays null, since it was
							// cleared first.
							throw new NotSupportedException("Unknown type of major upgrade");
						}
						_config.MajorUpgrade = Path.Combine(e.Manifest.Application.Location, name);
						_config.MajorUpgradeVersion = e.Manifest.Version;
						_config.Save();
					}
					else if (e.Manifest.Application.Location != null)
					{
						// A minor update only redirects Path. The hosted application switches to
						// it on the next RestartNow.
						_config.Path = e.Manifest.Application.Location;
						_config.Save();
					}
					else
					{
						_trace.TraceInformation("Application.Location is null");
					}
				}
			}
			catch (Exception ex)
			{
				_trace.TraceEvent(TraceEventType.Error, 0, ex.ToString());
			}
			finally
			{
				// Cleared whether activation succeeded, failed or threw, so checks can resume.
				_updateInProgress = false; // grzeczne zakończenie procesu aktualizacji
			}
		}
		#endregion
	}
}
