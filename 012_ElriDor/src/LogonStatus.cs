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
        LoggedIn
    }
}
