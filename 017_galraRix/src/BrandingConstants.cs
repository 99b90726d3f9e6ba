/*
 * Names, file names, ports, kernel object names and registry branch names shared across the
 * programs, kept in one class so they stay consistent.
 */
namespace galraRix
{
    internal class BrandingConstants
    {
        #region Branding Constants

        public const string ThemeName = "Default";

        /// <summary>
        /// The Global\ prefix places the event in the global kernel namespace, so it is visible
        /// across sessions. ApplicationHost opens it with access for everyone.
        /// </summary>
        public const string RestartEvent = @"Global\_restartiBardEvent";
        public const string GracefulExitEvent = @"_galrarix_graceful_service_exit_";

        /// <summary>
        /// Used as stored. AutoUpdaterConfig looks for a file with exactly this name.
        /// </summary>
        public const string ConfigFileName = "bootsrapper.config";
        /// <summary>
        /// CmdLineHelper matches both switches by prefix, case-insensitively, after a leading - or
        /// /.
        /// </summary>
        public const string AutostartArgName = "autostart";
        public const string ShutdownArgName = "shutdown";

        public const string RemotingReadyEventName = @"Global\1IB24RemotingReady1";

        public const string AppName = "galraRix";
        public const string AppServiceName = "IB24Service";
        public const string RemotingGUIReadyEventName = "Global\\1IB24GuiRemotingReady1";

        /// <summary>
        /// Program passes this to the client as "-hostingProcessServiceUri:&lt;uri&gt;".
        /// </summary>
        public const string HostIPCArg = "hostingProcessServiceUri";
        public const string DefaultKeyFileName = "galraRix.key";
        public const string TwoWayDefaultSyncDir = "galraRix Sync";

        public const string PipeStartedEventName = @"ibard_pipe_started_event";
        public const string ShellServerReadyEventName = @"ibard_shell_server_ready_event";
        public const string ShellPipeReadyEventName = @"ibard_shell_pipe_ready_event";
        public const string ShellPipeClientReadyEventName = @"ibard_shell_pipe_client_ready_event";

        public const string ContextMenuPipeName = "ibardContextMenu";
        public const string ContextMenuName = "IB24ContextMenu";
        public const string ContextMenuRegistryName = "IB24ContextMenu";
        public const string ContextMenuRegistryBranchName = "SimpleShlExt";

        public const string VirtualDrivePipeName = @"ibard_drive_pipe";
        public const string PipeReadinessEvent = @"ibard_drive_pipe_started_event";
        public const string ProductCode = "galraRix";
        public const string EnglishAppName = "galraRix";
        public const string FullApplicationName = "galraRix";
        public const string GuiAgentExecutableName = "IBardClient.exe";
        public const string ServiceExecutableName = "galraRix.exe";
        public const string ApiLibraryName = "galraRix.Api";
        public const string GuiAgentName = "IBardClient";
        public const string ServiceBootstraperExecutableName = "galraRixService.exe";
        public const string ServiceStarterExecutableName = "IB24ServiceStarter.exe";
        public const string Language = "pl";

        public const int ServicePort = 9091;
        public const int StaticGuiPort = 19090;

        /// <summary>
        /// ApplicationHost waits this many minutes for RestartEvent before giving up without
        /// launching the client.
        /// </summary>
        public const int WaitingForRemotingTimeoutInMinutes = 5;
        public const string RemotingHost = "localhost";

        public const string SynchronizedOverlayRegistryBranch = "IB24Synchronized";
        public const string SynchronizationPendingRegistryBranch = "IB24SynchronizationPending";

        public const string ClientSingleInstanceMutex = "1IBardClient1";

        /// <summary>
        /// A static array rather than a const, because arrays cannot be const. The default
        /// directory name is the first entry.
        /// </summary>
        public static string[] PossibleTwoWaySyncDirNames = new string[] { TwoWayDefaultSyncDir, "IBARD Sync" };

        #endregion

        #region Remoting paths determination

        /// <summary>
        /// Example: port 9091 gives "localhost:9091".
        /// </summary>
        public static string GetRemotingPortName(int port)
        {
            return string.Format("{0}:{1}", RemotingHost, port);
        }

        /// <summary>
        /// Example: port 9091 gives "\\.\pipe\localhost:9091", a local named-pipe path.
        /// </summary>
        public static string GetRemotingIcpName(int port)
        {
            return string.Format(@"\\.\pipe\{0}:{1}", RemotingHost, port);
        }

        #endregion
    }
}
