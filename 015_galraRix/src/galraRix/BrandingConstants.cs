/*
 * Collects shared constant names, file names and port numbers, plus two helpers that build local
 * remoting addresses from a port. Being const, these values are copied into each compiled assembly
 * that uses them. A change therefore takes effect only in assemblies rebuilt against it.
 */
namespace galraRix
{
	public class BrandingConstants
	{
        public const string ThemeName = "Default";

		/// <summary>
		/// The Global\ prefix puts a named kernel object in the namespace shared by all sessions.
		/// GracefulExitEvent has no prefix, so the EventWaitHandle in ApplicationHost opens it in
		/// the session's local namespace.
		/// </summary>
		public const string RestartEvent = @"Global\_restartiBardEvent";
		public const string GracefulExitEvent = @"_galrarix_graceful_service_exit_";
		
		/// <summary>
		/// AutoUpdaterConfig.ConfigFilePath combines this name with AppName under common
		/// application data. Renaming it points Load at a different file.
		/// </summary>
		public const string ConfigFileName = "bootsrapper.config";
		public const string AutostartArgName = "autostart";
		public const string ShutdownArgName = "shutdown";
		
		public const string RemotingReadyEventName = @"Global\1IB24RemotingReady1";
        public const string AppName = "galraRix";
		public const string AppServiceName = "IB24Service";
		public const string RemotingGUIReadyEventName = @"Global\1IB24GuiRemotingReady1";
		public const string HostIPCArg = "hostingProcessServiceUri";

        public const string DefaultKeyFileName = "galraRix.key";
	    public const string TwoWayDefaultSyncDir = "galraRix Sync";

        /// <summary>
        /// Lists the default sync folder name first, followed by one other accepted name.
        /// </summary>
        public static string[] PossibleTwoWaySyncDirNames = new string[] {TwoWayDefaultSyncDir, "IBARD Sync"};

		public const string PipeStartedEventName = "ibard_pipe_started_event";
        public const string ShellServerReadyEventName = "ibard_shell_server_ready_event";
        public const string ShellPipeReadyEventName = "ibard_shell_pipe_ready_event";
        public const string ShellPipeClientReadyEventName = "ibard_shell_pipe_client_ready_event";

		public const string ContextMenuPipeName = "ibardContextMenu";
		public const string ContextMenuName = "IB24ContextMenu";
        public const string ContextMenuRegistryName = "IB24ContextMenu";
        public const string ContextMenuRegistryBranchName = "SimpleShlExt";

		public const string VirtualDrivePipeName = "ibard_drive_pipe";
		public const string PipeReadinessEvent = "ibard_drive_pipe_started_event";

		public const string ProductCode = "galraRix";
		public const string EnglishAppName = @"galraRix";
		public const string FullApplicationName = @"galraRix";

		public const string GuiAgentExecutableName = @"IBardClient.exe";

		public const string ServiceExecutableName = @"galraRix.exe";

		public const string ApiLibraryName = @"galraRix.Api";

		public const string GuiAgentName = @"IBardClient";
		public const string ServiceBootstraperExecutableName = @"galraRixService.exe";

		public const string ServiceStarterExecutableName = @"IB24ServiceStarter.exe";
		public const string Language = "pl";

		public const int ServicePort = 9091;
		public const int StaticGuiPort = 19090;

		public const int WaitingForRemotingTimeoutInMinutes = 5;
		public const string RemotingHost = "localhost";

        public const string SynchronizedOverlayRegistryBranch = "IB24Synchronized";
        public const string SynchronizationPendingRegistryBranch = "IB24SynchronizationPending";

        public const string ClientSingleInstanceMutex = "1IBardClient1";

		/// <summary>
		/// Example: GetRemotingPortName(ServicePort) gives "localhost:9091", and
		/// GetRemotingIcpName(9091) gives the local named pipe path \\.\pipe\localhost:9091.
		/// </summary>
		public static string GetRemotingPortName(int port)
		{
			return string.Format("{0}:{1}", RemotingHost, port);
		}

		public static string GetRemotingIcpName(int port)
		{
			return string.Format(@"\\.\pipe\{0}:{1}", RemotingHost, port);
		}
	}
}
