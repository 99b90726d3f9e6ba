using System;
using System.Collections.Generic;
using System.Data;
using CymeVel.SQLServerDatabaseBackup.Exceptions;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace CymeVel.SQLServerDatabaseBackup
{
    /// <summary>
    /// The SQL Servers that SMO finds and the databases on one of them, through SMO. A server that
    /// can't be reached (or refuses the login) gives ServerConectionFailedException.
    /// </summary>
    public class SQLServerInfo : MarshalByRefObject, ISQLServerInfo
    {
        public ICollection<string> GetServers()
        {
            var servers = new List<string>();
            foreach (DataRow row in SmoApplication.EnumAvailableSqlServers().Rows)
                servers.Add((string)row["Name"]);
            return servers;
        }

        public ICollection<DatabaseEntry> GetDatabases(string serverName)
        {
            return GetDatabases(serverName, ServerFactory.CreateServerFromName(serverName));
        }

        public ICollection<DatabaseEntry> GetDatabases(string serverName, string login, string password)
        {
            return GetDatabases(serverName, ServerFactory.CreateServerWithLogin(serverName, login, password));
        }

        /// <summary>
        /// False when the SMO assemblies can't be loaded.
        /// </summary>
        public bool LoadSMO()
        {
            try
            {
                ServerFactory.DumpDefaultObjects();
                return true;
            }
            catch (Exception ex)
            {
                Utils.Logger.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// The user databases (system databases are left out), as a list the caller may change.
        /// </summary>
        private static ICollection<DatabaseEntry> GetDatabases(string serverName, Server server)
        {
            var databases = new List<DatabaseEntry>();
            try
            {
                foreach (Database database in server.Databases)
                {
                    if (!database.IsSystemObject)
                        databases.Add(new DatabaseEntry(database.Name));
                }
            }
            catch (ConnectionFailureException ex)
            {
                throw new ServerConectionFailedException(serverName, ex);
            }
            return databases;
        }
    }
}
