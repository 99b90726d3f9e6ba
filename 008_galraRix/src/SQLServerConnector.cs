/*
 * Builds SMO Server objects from a backup task, from a server name with or without SQL
 * credentials, or from an existing ServerConnection. Every overload ends in the ServerConnection
 * version, which wraps the connection in a new Server without connecting explicitly. LoadSMO
 * constructs a few SMO types and prints them, which causes their assemblies to load.
 */
using System;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using Microsoft.SqlServer.Management.Smo;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using Microsoft.SqlServer.Management.Common;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using System.Data.SqlClient;
using CymeVel.SQLServerDatabaseBackup;
using JalraNia.TaskScheduler;
using System.Security.Principal;

namespace galraRix
{
    static class SQLServerConnector
    {
        public static Server/*!*/ ConnectToServer(IDatabaseBackupTask task)
        {
            // The task is rejected here because its properties are read on the next lines.
            if (task == null)
                throw new ArgumentNullException("task");

            // Windows authentication goes to the name-only overload. Every other
            // AuthenticationType value falls through to login and password.
            if (task.AuthenticationType == AuthenticationType.WindowsAuthentication)
                return ConnectToServer(task.Server);

            return ConnectToServer(task.Server, task.Login, task.Password);
        }

        public static Server/*!*/ ConnectToServer(String/*!*/ serverName, String/*!*/ userName, String/*!*/ password)
        {
            // Supplying a login and password makes this connection use SQL Server authentication.
            ServerConnection connection = new ServerConnection(serverName, userName, password);
            return ConnectToServer(connection);
        }

        public static Server/*!*/ ConnectToServer(String serverName)
        {
            ServerConnection connection = new ServerConnection(serverName);
            return ConnectToServer(connection);
        }

        public static Server/*!*/ ConnectToServer(ServerConnection/*!*/ existingConnectionCopy)
        {
            // Nothing is contacted here, so a bad server name or bad credentials only surface once
            // the Server is first used.
            Server DestinationServer = new Server(existingConnectionCopy);
            return DestinationServer;
        }

        internal static void LoadSMO()
        {
            ServerConnection connection = new ServerConnection();
            Console.WriteLine("Type {0} loaded", connection.ToString());

            Server overwritedServer = new Server();
            Console.WriteLine("Type {0} loaded", overwritedServer.ToString());

            Microsoft.SqlServer.Management.Smo.Agent.JobType j = new Microsoft.SqlServer.Management.Smo.Agent.JobType();
            Console.WriteLine("Type {0} loaded", j.ToString());

            // Only the loaded assemblies and the console output outlast this method.
            overwritedServer = null;
            connection = null;
        }
    }
}
