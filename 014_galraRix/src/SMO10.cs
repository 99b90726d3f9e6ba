/*
 * Opens SMO Server objects for a SQL Server instance and holds a small enum of backup kinds. The
 * task overload picks Windows integrated or login-and-password authentication. Each path builds a
 * ServerConnection, and all of them end in the overload that wraps that connection in a Server and
 * turns an SMO ConnectionFailureException into an exception carrying the server name. LoadSMO
 * separately creates a few SMO objects and prints their types.
 */
using System;

namespace galraRix
{
    using Microsoft.SqlServer.Management.Common;
    using Microsoft.SqlServer.Management.Smo;

    internal static class SQLServerConnector
    {
        public static Server ConnectToServer(JalraNia.FunctionalSubsystems.DatabaseBackup.IDatabaseBackupTask task)
        {
            // Checked first because both branches below read the task's properties.
            if (task == null) { throw new ArgumentNullException("task"); }

            // Any authentication type other than Integrated takes the login-and-password branch.
            if (task.AuthenticationType == JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.Integrated)
            {
                return ConnectToServer(task.Server);
            }
            else
            {
                return ConnectToServer(task.Server, task.Login, task.Password);
            }
        }

        public static Server ConnectToServer(string serverName, string userName, string password)
        {
            // Supplying a login and password makes SMO use SQL Server authentication rather than
            // the Windows account.
            ServerConnection connection = new ServerConnection(serverName, userName, password);

            return ConnectToServer(connection, serverName);
        }

        /// <summary>
        /// Connects to defined SQL Server using current account
        /// </summary>
        /// <param name="serverName">Server name to work with</param>
        /// <returns>Server object</returns>
        public static Server ConnectToServer(string serverName)
        {
            ServerConnection connection = new ServerConnection(serverName);

            return ConnectToServer(connection, serverName);
        }

        /// <summary>
        /// Connect to server using specified connection
        /// </summary>
        /// <param name="serverName">Server name to be used in exception</param>
        public static Server ConnectToServer(ServerConnection existingConnectionCopy, string serverName)
        {
            try
            {
                Server srv = new Server(existingConnectionCopy);
                return srv;
            }
            catch (ConnectionFailureException)
            {
                // The caught exception is not kept as an inner exception; only the server name
                // travels with the new one.
                throw new CymeVel.SQLServerDatabaseBackup.Exceptions.ServerConectionFailedException(serverName);
            }
        }

        /// <summary>
        /// Creating one object of each SMO type makes the runtime load the assemblies that define
        /// them, so a missing SMO assembly fails here rather than later. Each creation is echoed to
        /// the console.
        /// </summary>
        internal static void LoadSMO()
        {
            ServerConnection serverConnectionIBardTestSMO;
            Server smoIBardTestSMO;
            Microsoft.SqlServer.Management.Smo.Agent.JobType smoJobIBardTestSMO;
            serverConnectionIBardTestSMO = new ServerConnection();
            Console.WriteLine("Type {0} loaded", serverConnectionIBardTestSMO.ToString());
            smoIBardTestSMO = new Server();
            Console.WriteLine("Type {0} loaded", smoIBardTestSMO.ToString());
            smoJobIBardTestSMO = new Microsoft.SqlServer.Management.Smo.Agent.JobType();
            Console.WriteLine("Type {0} loaded", smoJobIBardTestSMO.ToString());

            smoIBardTestSMO = null;
            serverConnectionIBardTestSMO = null;
        }
    }

    /// <summary>
    /// Type of SQL backup
    /// </summary>
    internal enum BackupType
    {
        /// <summary>
        /// Full backup
        /// </summary>
        Full = 1,
        /// <summary>
        /// Differential backup
        /// </summary>
        Differential = 5
    }
}
