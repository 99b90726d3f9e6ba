/*
 * Holds fixed names for the bootstrapper: named events, a config file name, command-line argument
 * names and the application name.
 */
namespace galraRix.Bootstrapper
{
	public static class BootstrapperConstants
	{
		/// <summary>
		/// The Global\ prefix puts this named object in the machine-wide namespace, unlike the
		/// session-local unprefixed name below.
		/// </summary>
		public const string RestartEvent = @"Global\_restartiBardEvent";
		public const string GracefulExitEvent = "_galrarix_graceful_service_exit_";
		public const string ConfigFileName = "bootsrapper.config";
		public const string AutostartArgName = "autostart";
		public const string ShutdownArgName = "shutdown";
		public const string RemotingReadyEventName = @"Global\1IB24RemotingReady1";

		public const string AppName = "galraRix";
		
	}
}
