/*
 * Shared string constants for object names and command-line argument names.
 */
namespace RalvoRix
{
    public static class Constants
    {
        /// <summary>
        /// The Global\ prefix here and on the next name places the object in the kernel namespace
        /// shared by all sessions.
        /// </summary>
        public const string RemotingReadyEventName = @"Global\1IB24RemotingReady1";
        public const string RemotingGUIReadyEventName = @"Global\1IB24GuiRemotingReady1";
        public const string GracefulExitEvent = "_galrarix_graceful_service_exit_";
        public const string AutostartArgName = "autostart";
        public const string ShutdownArgName = "shutdown";
        public const string HostIPCArg = "hostingProcessServiceUri";
    }
}
