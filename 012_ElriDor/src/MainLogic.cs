/*
 * Hosts the service side of the application. Start prepares directories and settings and migrates
 * old profile data, then builds the administrator and publishes it through static fields read by
 * the remoting singletons and the API provider. It then opens the remoting channels and two
 * pipe-based shell services, and starts the administrator last. Stop halts the shell services,
 * clears the remoting readiness event, stops the administrator, kills client processes and raises
 * Stopped. HostProcess and AppRestarter must be assigned before Start, which reads them once; a
 * null HostProcess puts NullAutoUpdateDataProvider in both roles.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using RalvoRix;
using IBardCore;
using IBardCore.Application;
using IBardCore.Communication.Shell;
using JalraNia.FunctionalSubsystems;
using JalraNia.HighLevelLogic;
using ElriDor.API;
using ElriDor.IPC;
using MiddleLayerSubsystems.Proxy;
using ServiceClientCommon;
using Utils;
using MiddleLayerSubsystems;
using Language;
// AppName, the only member used here, is Language.Resource's (019's IBardCore.Resource has none).
using Resource = Language.Resource;
using JalraNia.RemoteCommunication;

namespace ElriDor
{
    public class MainLogic
    {
        /// <summary>
        /// When true, Start also sets up crash handling, the log file, remoting lifetime services
        /// and the config migration. The administrator receives the negated value.
        /// </summary>
        private readonly bool _asSeperateProcess;
        private IChannel _clientChannel;
        private string _currentDirectory;
        private IChannel _serverChannel;
        private ElriDorAdministrator _serviceAdministrator;
        private string _tempDirectory;
        private string _userDataDirectory;
        private TrustedApplicationsManager _trustedManager;

     

        public event EventHandler<EventArgs> Stopped;

       
    

        /// <summary>
        /// Uses +=, so each call adds another copy of the validator to the static
        /// ServicePointManager callback; Start calls it once.
        /// </summary>
        private static void InitSslValidator()
        {
            ServicePointManager.ServerCertificateValidationCallback +=
                CertificateValidator.Validate;
        }
        /// <summary>
        /// The entry assembly is the process's executable; Start writes its version into the log
        /// headers.
        /// </summary>
        private static System.Version GetAssemblyVersion()
        {
            var asm = Assembly.GetEntryAssembly();

            var asmName = asm.GetName();
            
            return asmName.Version;
        }

        /// <summary>
        /// The event lives in the Global namespace, so processes in other sessions can open it. It
        /// is created at construction, set once remoting is registered and reset by Stop, so
        /// waiters learn whether the remoting services are reachable.
        /// </summary>
        readonly EventWaitHandle _remotingReadinessEvent = RemotingEventCreator.CreateCommonEvent("Global\\1IB24RemotingReady1");

        /// <summary>
        /// Only stores the flag; all setup waits for Start.
        /// </summary>
        public MainLogic(bool asSeperateProcess)
        {
            _asSeperateProcess = asSeperateProcess;
        }
        /// <summary>
        /// Read once in Start: a non-null value becomes the administrator's auto-updater service,
        /// and null selects the null provider.
        /// </summary>
        public IAutoUpdater HostProcess
        {
            get;
            set;
        }

        /// <summary>
        /// Handed to the administrator only when HostProcess is non-null; otherwise the null
        /// provider takes its place.
        /// </summary>
        internal IAppRestarter AppRestarter
        {
            get;
            set;
        }
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        void StartRemoting()
        {
            try
            {
                // Both channels come from one configurator for port 9091, so server and client
                // share its settings.
                var provider = IBardChannelConfigurator.GetCurrentConfigurator(9091);

                _serverChannel = provider.ConfigureServerChannel();
                // The false argument registers the channel without requiring channel security.
                ChannelServices.RegisterChannel(_serverChannel, false);


                _clientChannel = provider.ConfigureClientChannel();
                ChannelServices.RegisterChannel(_clientChannel, false);


                // Each type is registered as a Singleton, so the remoting runtime creates one
                // instance on the first call. Start fills
                // ElriDorAdministratorProvider.DefaultServiceAdministrator and
                // APIImpl.TaskExecuter before this method runs, and ApiProvider's statics just
                // after it in StartApiHost.
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(ElriDorAdministratorProvider),
                                                                   "ServiceAdministratorProvider",
                                                                   WellKnownObjectMode.Singleton);

                RemotingConfiguration.RegisterWellKnownServiceType(typeof(ApiProvider),
                                                                   "ApiProvider", 
                                                                   WellKnownObjectMode.Singleton);
                
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(APIImpl),
                                                                   "ServiceAPI", 
                                                                   WellKnownObjectMode.Singleton);
                // Signalled only after every channel and type is registered. An exception before
                // this line leaves the event unset, is logged, and is rethrown to Start.
                _remotingReadinessEvent.Set();
                Logger.WriteText("Remoting start");
            }
            catch (Exception ex)
            {
                Logger.WriteText("error in remoting " + ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Must run first in Start, because profile migration, logging and the service config all
        /// read _userDataDirectory.
        /// </summary>
        void SetupEnvironment()
        {
            _currentDirectory = RegistryIBardSettingsProxy.InstallationPath;
            // The separator follows each part, so the result carries a trailing separator, e.g.
            // "<common app data>\<AppName>\" on Windows.
            _userDataDirectory =
                // The system's separator (a backslash on Windows, as before; Mono on Linux takes it
                // as part of a file name).
                string.Format("{0}{2}{1}{2}", 
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                Resource.AppName, Path.DirectorySeparatorChar);
           

            _tempDirectory = System.IO.Path.GetTempPath();

            // These CoreSettings statics let other code read the same directories without a
            // reference to this object.
            CoreSettings.UserDataDirectory = _userDataDirectory;
            CoreSettings.TempDir = _tempDirectory;

            // Relative paths resolve against the installation folder for the rest of the process.
            Environment.CurrentDirectory = _currentDirectory;
        }

        void LoadServiceConfig()
        {
            // The service config sits in the user data directory, and its shared files location
            // becomes CoreSettings.SharedDataDirectory. This call is outside the try below, so an
            // exception here leaves Start without reaching Logger.WriteException.
            var config = ServiceConfig.LoadServiceConfig(Path.Combine(_userDataDirectory, CoreSettings.ServiceConfigFileName));
            CoreSettings.SharedDataDirectory = config.SharedFilesLocation;
        }

        /// <summary>
        /// The order of steps matters. Environment setup comes first, then migration, logging and
        /// config, and only then the service graph and its listeners.
        /// </summary>
        public void Start()
        {
            SetupEnvironment();
           
            IApplicationSettings settings = new RegistyApplicationSettings();
            // Migration runs before Logger.Initialize, so the exceptions it collects are held here
            // and written once logging is ready.
            ICollection<Exception> exceptions = DoProfilesMigration(settings);

            

            if (_asSeperateProcess)
            {
                UnhandledExceptionHandler.Initalize(Language.Resource.L_ErrorMsg, ThemeAppSettings.Default.ApplicationName);
                Logger.Initialize(CoreSettings.LogServiceFileName, _userDataDirectory);
                Logger.WriteHeaders(GetAssemblyVersion().ToString());
                Logger.WriteText(ThemeAppSettings.Default.ApplicationName);
                // The config migration runs only when the application name is exactly "galraRix".
                if (ThemeAppSettings.Default.ApplicationName == "galraRix")
                {
                    MigrateAutoUpdater();
                }
            }

            LoadServiceConfig();
            
            // Only the exceptions the migration caught and collected arrive here; uncaught ones
            // have already propagated out of Start.
            if (exceptions.Count > 0)
            {
                foreach (Exception ex in exceptions)
                {
                    Logger.WriteException(ex);
                }
            }


                try
                {
                    IBardCore.Communication.Shell.ShellInformationProvider.ResetPipeReadinessManifester();

                    if (_asSeperateProcess)
                    {
                       
                        // Only the separate-process host configures remoting lifetime services.
                        IBardChannelConfigurator.ConfigureLifetimeServices();
                    }

                    InitSslValidator();
               
                    // Proxy settings come from the same registry-backed settings object the
                    // migration received.
                    GalraRixProxy.LoadProxy(settings);
                    var ib24Profiles = new IB24Profiles();


                    var mappingMgr = new ProfilesMappingManager(ib24Profiles);

                    // The third argument is true when this logic runs inside another process.
                    _serviceAdministrator = new ElriDorAdministrator(ib24Profiles,
                                                                          mappingMgr,
                                                                          !_asSeperateProcess);


                    // APIImpl's static task executer gets the administrator before StartRemoting
                    // registers APIImpl.
                    APIImpl.TaskExecuter.ElriDorAdministrator = _serviceAdministrator;

                    _trustedManager =
                        new TrustedApplicationsManager(
                            CoreSettings.TrustedApplicationsFilePath,
                            _serviceAdministrator
                            );
                  
                    ElriDorAdministratorProvider.DefaultServiceAdministrator = _serviceAdministrator;

                    // Without a host process (Program counts one without the hosting service's address as
                    // none), a null object fills both roles so the administrator never holds null. Its
                    // restart and check calls throw NotSupportedException.
                    if (HostProcess != null)
                    {
                        _serviceAdministrator.AutoUpdaterService = this.HostProcess;
                        _serviceAdministrator.AppRestarter = AppRestarter;
                    }
                    else
                    {
                        _serviceAdministrator.AutoUpdaterService = new NullAutoUpdateDataProvider();
                        _serviceAdministrator.AppRestarter = new NullAutoUpdateDataProvider();
                    }

                    // Remoting starts first so the readiness event gets set, then the ApiProvider
                    // statics are filled. Both shell services follow and resolve handlers through
                    // the administrator's Find methods, and the administrator starts last.
                    StartRemoting();
                    StartApiHost();
                    StartVirtualDriveService(_serviceAdministrator.FindVirtualDriveHandler);
                    StartContextMenuService(_serviceAdministrator.FindContextMenuHandler);
                    _serviceAdministrator.Start();
                }
                catch (Exception ex)
                {

                    // The exception is logged and rethrown, so the caller still sees the failure.
                    Logger.WriteException(ex);
                    throw;
                }

        }

        private void MigrateAutoUpdater()
        {
            // Removing the eight-character prefix from CodeBase leaves a local path such as
            // C:/Svc/bin/Host.exe. The two GetDirectoryName calls then give the C:/Svc folder, one
            // level above the executable's own folder.
            String assemblyCodebase = (Assembly.GetEntryAssembly().CodeBase.Substring("file:///".Length));
            String serviceDirectory = Path.GetDirectoryName( Path.GetDirectoryName(assemblyCodebase));

            // GetDirectoryName returns null for a root path, and that case only writes a log line.
            if (serviceDirectory != null)
            {
                String serviceConfigFilePath = Path.Combine(serviceDirectory, "galraRixService.exe.config");
                if (File.Exists(serviceConfigFilePath))
                {
                    // The read is outside the try, so a read error propagates to Start.
                    String fileContent = File.ReadAllText(serviceConfigFilePath);
                    if (fileContent.Contains("ws.legacy-service.example"))
                    {
                        try
                        {
                            Logger.WriteText("MigrateAutoUpdater");

                            // Replace rewrites every occurrence of the old host name in the file.
                            fileContent = fileContent.Replace("ws.legacy-service.example", "service-host.example");
                            // Only this write is guarded; a failure is logged and Start continues.
                            File.WriteAllText(serviceConfigFilePath, fileContent);
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteText("MigrateAutoUpdater exception");
                            Logger.WriteException(ex);
                        }
                    }

                }
                else
                {
                    Logger.WriteText(serviceConfigFilePath + "not exists ");
                }
            }
            else
            {
                Logger.WriteText("No MigrateAutoUpdater. Base path is null");
            }

        }
        /// <summary>
        /// Only fills the ApiProvider statics; no listener is opened here.
        /// </summary>
        void StartApiHost()
        {

            ApiProvider.ServiceAdministrator = _serviceAdministrator;
            ApiProvider.TrustedApplications = _trustedManager;
        }


        /// <summary>
        /// Returns the exceptions the migration collected instead of throwing them; exceptions the
        /// migration does not catch propagate from here.
        /// </summary>
        private ICollection<Exception> DoProfilesMigration(IApplicationSettings settings)
        {
            ProfilesMigration migr = new ProfilesMigration(_userDataDirectory, settings);
            migr.Start();

            return migr.Exceptions;
        }

        /// <summary>
        /// Expects Start to have completed, because the shell providers and the administrator are
        /// assigned only there.
        /// </summary>
        public void Stop()
        {
            StopShellServices();
            StopRemoting();
            _serviceAdministrator.Stop();

            // Kills every process with this name, not only the ones this service started.
            KillIBardProcesses("IBardClient");

            Logger.WriteText("Stop");
            OnStopped();
        }

        /// <summary>
        /// Resets the event so processes waiting on it see remoting as not ready.
        /// </summary>
        void StopRemoting()
        {
            _remotingReadinessEvent.Reset();

        }

        /// <summary>
        /// GetProcessesByName matches the name without the ".exe" extension. A failing Kill, for
        /// example on a process that already exited, is ignored so the remaining processes are
        /// still killed.
        /// </summary>
        private void KillIBardProcesses(string name)
        {
            foreach (Process p in Process.GetProcessesByName(name))
            {
                try
                {
                    p.Kill();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Raised with empty arguments after all teardown and the final log line.
        /// </summary>
        private void OnStopped()
        {
            if (Stopped != null)
            {
                Stopped(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Starts both shell services in the same order Start uses, then logs once.
        /// </summary>
        void StartShellServices(Func<string, RequestHandlerFactory> facadeResolver, Func<string, LocalFilesIBardOperationsHandler> handlerResolver)
        {
            StartVirtualDriveService(facadeResolver);
            StartContextMenuService(handlerResolver);
            Logger.WriteText("Shell services started");
        }

        void StopShellServices()
        {
            StopVirtualDriveService();
            StopContextMenuService();
        }

        ShellInformationProvider _currentShellInformationProvider;

        /// <summary>
        /// Unregisters the drive before stopping the provider, the reverse of the start order.
        /// </summary>
        void StopVirtualDriveService()
        {
            PipeServerHelper.UnregisterDrive();
            _currentShellInformationProvider.Stop();
        }

        ContextMenuInformationProvider _currentContextMenuInformationProvider;

        /// <summary>
        /// Mirrors StopVirtualDriveService: the menu is unregistered before its provider stops.
        /// </summary>
        void StopContextMenuService()
        {
            PipeServerHelper.UnregisterMenu();
            _currentContextMenuInformationProvider.Stop();
        }

        /// <summary>
        /// The provider is already running when RegisterDrive is called.
        /// </summary>
        void StartVirtualDriveService(Func<string, RequestHandlerFactory> facadeResolver)
        {

            _currentShellInformationProvider = new ShellInformationProvider(facadeResolver);
            _currentShellInformationProvider.Start();
            PipeServerHelper.RegisterDrive();

        }

        void StartContextMenuService(Func<string, LocalFilesIBardOperationsHandler> facadeResolver)
        {
            // Code page 0 makes Encoding.GetEncoding return the system's default ANSI encoding,
            // which the context menu provider receives.
            _currentContextMenuInformationProvider =
                new ContextMenuInformationProvider(facadeResolver, Encoding.GetEncoding(0));
            _currentContextMenuInformationProvider.Start();
            PipeServerHelper.RegisterMenu();
        }
    }

    /// <summary>
    /// Null object for the auto-updater and restarter roles. As a MarshalByRefObject it can be
    /// passed by reference over remoting like a real host. Calls that would act throw
    /// NotSupportedException, while the queries return fixed defaults.
    /// </summary>
    internal class NullAutoUpdateDataProvider : MarshalByRefObject, IAutoUpdater, IAppRestarter
    {
        public void RestartNow()
        {
            throw new NotSupportedException();
        }

        public void RequestRestart()
        {
            throw new NotSupportedException();
        }



        /// <summary>
        /// One default-constructed state, returned on every read.
        /// </summary>
        private readonly AutoupdaterState _defaultValueAutoUpdaterState = new AutoupdaterState();
        public AutoupdaterState AutoUpdaterState
        {
            get { return _defaultValueAutoUpdaterState; }
        }

        /// <summary>
        /// Always false; assigned values are discarded.
        /// </summary>
        public bool AutoDownloadNewVersion
        {
            get
            { return false; }
            set
            {
               
            }
        }

        public void CheckAndDownloadNow()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always null, so callers receive no path.
        /// </summary>
        public String MajorVersionPath
        {
            get { return null; }
        }
    }
}
