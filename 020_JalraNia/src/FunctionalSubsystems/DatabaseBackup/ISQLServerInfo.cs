/*
 * Lists servers and their databases, with a GetDatabases overload that takes a login and password;
 * LoadSMO returns a bool.
 */
using System.Collections.Generic;

namespace JalraNia.FunctionalSubsystems.DatabaseBackup
{
    public interface ISQLServerInfo 
    {
        ICollection<string> GetServers();
        ICollection<DatabaseEntry> GetDatabases(string serverName);
        ICollection<DatabaseEntry> GetDatabases(string serverName, string login, string password);
        bool LoadSMO();
    }
}
