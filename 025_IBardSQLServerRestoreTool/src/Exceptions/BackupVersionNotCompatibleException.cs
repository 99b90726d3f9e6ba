/*
 * Builds its message by placing the backup version and then the server version into a resource
 * format string.
 */
using System;

namespace IBardSQLServerRestoreTool.Exceptions
{
    class BackupVersionNotCompatibleException : Exception
    {
        public BackupVersionNotCompatibleException(string backupVersion, string serverVersion)
            : base(string.Format(Properties.Resources.BackupVersionNotCompatibleInfo, backupVersion, serverVersion))
        { }
    }
}
