using System;

namespace JalraNia.FunctionalSubsystems.DatabaseBackup
{
    /// <summary>
    /// A database found on a SQL Server instance.
    /// </summary>
    [Serializable]
    public class DatabaseEntry
    {
        public DatabaseEntry(string databaseName)
        {
            DatabaseName = databaseName;
        }

        public string DatabaseName { get; private set; }
    }
}
