// ReSharper disable once CheckNamespace
namespace ElriDor
{
    internal enum LogonStatus
    {
        /// <summary>
        /// Logout is first, so a default LogonStatus value means logged out.
        /// </summary>
        Logout,
        LogonAborted,
        LoggedIn,
        // The name ElriDorAdministrator uses for the same status.
        SignedOut = Logout
    }
}
