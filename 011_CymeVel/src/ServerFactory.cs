/*
 * Builds SMO Server objects for backup tasks. The connection uses SQL login and password only for
 * SQL authentication; any other type gets a connection from the server name alone.
 * DumpDefaultObjects writes default-constructed SMO objects to the console.
 */
using System;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using RalvoRix.Paths;
using RalvoRix.ErrorNotification;
using CymeVel.SQLServerDatabaseBackup;

internal static class ServerFactory
{
    public static Server CreateServerForTask(IDatabaseBackupTask task)
    {
        // The localization key is passed as the exception's parameter name argument.
        if (null == task) { throw new ArgumentNullException(LocalizationKeys.Implementation.SqlServerDBBackup.DatabaseBackupTaskShouldntBeNull); }
        if (AuthenticationType.SQL == task.AuthenticationType)
        {
            // Any authentication type other than SQL falls through to the name-only connection
            // below.
            return CreateServerWithLogin(task.Server, task.Login, task.Password);
        }
        return CreateServerFromName(task.Server);
    }
    public static Server CreateServerWithLogin(string server, string login, string password)
    {
        ServerConnection serverConnection = new ServerConnection(server, login, password);
        return CreateServerFromConnection(serverConnection);
    }
    public static Server CreateServerFromName(string server)
    {
        // An SMO connection built from the name alone uses integrated Windows security.
        ServerConnection serverConnection = new ServerConnection(server);
        return CreateServerFromConnection(serverConnection);
    }
    public static Server CreateServerFromConnection(ServerConnection serverConnection)
    {
        return new Server(serverConnection);
    }
    /// <summary>
    /// Creates default SMO connection, server and job-type objects and prints their ToString
    /// output. The method does not connect or return anything.
    /// </summary>
    internal static void DumpDefaultObjects()
    {
        ServerConnection serverConnection = new ServerConnection();
        Console.WriteLine("Случилось подключение {0}", serverConnection.ToString());
        Server server = new Server();
        Console.WriteLine("Случилось подключение {0}", server.ToString());

		Microsoft.SqlServer.Management.Smo.Agent.JobType jobType = new Microsoft.SqlServer.Management.Smo.Agent.JobType();
		Console.WriteLine("Случилось подключение {0}", jobType.ToString());


        server = null;
        serverConnection = null;
        
    }
}
