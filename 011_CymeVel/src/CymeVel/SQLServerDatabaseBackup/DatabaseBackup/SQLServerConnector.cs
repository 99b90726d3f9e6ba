using System;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace CymeVel.SQLServerDatabaseBackup.DatabaseBackup
{
    /// <summary>
    /// Helper static class for connection to server.
    /// </summary>
    internal static class SQLServerConnector
    {
        /// <summary>
        /// Connects to server.
        /// </summary>
        /// <param name="task">
        /// Description of database backup task.
        /// </param>
        /// <returns>
        /// <see cref="Server"/>.
        /// </returns>
        public static Server ConnectToServer(IDatabaseBackupTask task)
        {
            // Windows authentication ignores Login and Password; any other type uses them.
            if (task == null)
                throw new ArgumentNullException("task");

            if (task.AuthenticationType == AuthenticationType.Windows)
                return ConnectToServer(task.Server);

            return ConnectToServer(task.Server, task.Login, task.Password);
        }

        /// <summary>
        /// Connects to server using specified login/password.
        /// </summary>
        /// <param name="serverName">
        /// Server name.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="password">
        /// Password.
        /// </param>
        /// <returns>
        /// <see cref="Server"/>.
        /// </returns>
        public static Server ConnectToServer(string serverName, string userName, string password)
        {
            // The Server is built from the connection without opening it here, so a wrong login
            // only shows when the server is first queried.
            var connection = new ServerConnection(serverName, userName, password);

            return ConnectToServer(connection);
        }

        /// <summary>
        /// Connects to server using default windows authentication.
        /// </summary>
        /// <param name="serverName">
        /// Server name.
        /// </param>
        /// <returns>
        /// <see cref="Server"/>.
        /// </returns>
        public static Server ConnectToServer(string serverName)
        {
            var connection = new ServerConnection(serverName);

            return ConnectToServer(connection);
        }

        /// <summary>
        /// Connects using specified connection object (just for optimization purposes).
        /// </summary>
        /// <param name="existingConnectionCopy">
        /// Server connection.
        /// </param>
        /// <returns>
        /// <see cref="Server"/>.
        /// </returns>
        public static Server ConnectToServer(ServerConnection existingConnectionCopy) 
        {
            // The returned Server wraps the given connection object.
            return new Server(existingConnectionCopy);
        }

        /// <summary>
        /// Loads the SMO types in advance.
        /// </summary>
        internal static void LoadSMO()
        {
            // Creating these objects and printing them forces the SMO and Agent assemblies to load
            // ahead of the first real backup.
            var conn = new ServerConnection();

            Console.WriteLine("Type {0} loaded", conn.ToString());

            var server = new Server();

            Console.WriteLine("Type {0} loaded", server.ToString());

            var jt = new JobType();

            Console.WriteLine("Type {0} loaded", jt.ToString());

            // Clearing the locals leaves nothing held once the types have been loaded.
            server = null;
            conn = null;
        }
    }
}
