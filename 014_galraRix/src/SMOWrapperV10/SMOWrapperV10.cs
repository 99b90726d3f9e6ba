/*
 * Exposes SMO-based backup, restore, database listing and permission operations through
 * ISmoWrapper for SMO version 10. Each method passes its arguments unchanged to one CommonWrapper
 * created with the instance and returns whatever that gives back. The behaviour therefore lives in
 * CommonWrapper, and this class itself only fixes the Version number.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace galraRix.SMOWrapperV10
{
    using CymeVel.SQLServerDatabaseBackup;
    using JalraNia.FunctionalSubsystems.DatabaseBackup;
    
    using JalraNia.FunctionalSubsystems.CredentialsStore;
    using JalraNia.TaskScheduler;

    public class SMOWrapperV10: ISmoWrapper
    {
        /// <summary>
        /// Built once per instance from the well-known LocalSystem SID type; the domain SID
        /// argument is null because that account belongs to no domain.
        /// </summary>
        private SecurityIdentifier _localSystem = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);

        /// <summary>
        /// A single CommonWrapper serves every call on this instance, so any state it keeps is
        /// shared between those calls.
        /// </summary>
        private CommonWrapper _cwrapper = new CommonWrapper();

        #region IReporter Members

        /// <summary>
        /// Gets servers list
        /// </summary>
        /// <returns>Servers list</returns>
        public System.Collections.Generic.ICollection<string> GetServers()
        {
            return _cwrapper.GetServers();
        }

        #endregion

        #region IFetchDatabases Members

        /// <summary>
        /// Retrieves databases list
        /// </summary>
        /// <param name="serverName">Server name to be used</param>
        /// <param name="userName">User name for SQL Server</param>
        /// <param name="password">Password for SQL Server</param>
        /// <returns>List of databases for specified server</returns>
        public System.Collections.Generic.ICollection<DatabaseEntry> FetchDatabases(string serverName, string userName, string password)
        {
            // Login and password go through as given, including null, and the choice of
            // authentication is left to CommonWrapper.
            return _cwrapper.FetchDatabases(serverName, userName, password);
        }

        /// <summary>
        /// Retrieves databases list
        /// </summary>
        /// <param name="serverName">Server name to be used</param>
        public System.Collections.Generic.ICollection<DatabaseEntry> FetchDatabases(string serverName)
        {
            // Only the server name is passed; this overload supplies no credentials.
            return _cwrapper.FetchDatabases(serverName);
        }

        #endregion

        #region IBackupWrapper Members

        public bool LoadSmo()
        {
            // Returns CommonWrapper's result as is, so true or false means whatever that call
            // reports about loading SMO.
            return _cwrapper.LoadSmo();
        }

        public BackupInformationData DoBackup(IDatabaseBackupTask taskConfiguration, BackupFileNameFilter backupFilter, DateTime backupTime, JalraNia.TaskScheduler.DBBackupOptions dbBackupOptions, string temporaryPath, JalraNia.FunctionalSubsystems.DatabaseBackup.DBBackupType backupType, OrdinaryCredentials credentials)
        {
            // All seven arguments are forwarded in the same order, and the returned
            // BackupInformationData is handed back without change.
            return _cwrapper.DoBackup(taskConfiguration, backupFilter, backupTime, dbBackupOptions, temporaryPath, backupType, credentials);
        }

        #endregion

        #region IBackupWrapper Members


        public int Version
        {
            // A literal constant, not read from the loaded SMO assemblies.
            get { return 10; }
        }

        public void VerifyBackupDevicesAgainstServer(ServerConnectionInfo server, string fullBackupPath, string diffBackupPath)
        {
            _cwrapper.VerifyBackupDevicesAgainstServer(server, fullBackupPath, diffBackupPath);
        }

        public bool VerifyDifferentialLSN(decimal? lastCheckpointLSN, string databaseName, string server)
        {
            // A null lastCheckpointLSN is passed through unchanged; how it is judged is up to
            // CommonWrapper.
            return _cwrapper.VerifyDifferentialLSN(lastCheckpointLSN, databaseName, server);
        }

        public bool CheckedOverwriteNeeded(ServerConnectionInfo server, string fullBackupPath, string databaseName, bool forceOverwrite)
        {
            // forceOverwrite is handed on rather than acted on here, so the overwrite decision is
            // made entirely by CommonWrapper.
            return _cwrapper.CheckedOverwriteNeeded(server, fullBackupPath, databaseName, forceOverwrite);
        }

        public string GetBackupDBName(ServerConnectionInfo server, string fullBackupPath)
        {
            return _cwrapper.GetBackupDBName(server, fullBackupPath);
        }

        public void RestoreDifferentialBackup(ServerConnectionInfo server, string diffBackupPath, string databaseName)
        {
            _cwrapper.RestoreDifferentialBackup(server, diffBackupPath, databaseName);
        }

        public void RestoreFullBackup(ServerConnectionInfo server, string fullBackupPath, string databaseName, bool useDifferential, bool needRelocation)
        {
            // useDifferential and needRelocation only steer CommonWrapper's restore; this class
            // does not order the full and differential restores itself.
            _cwrapper.RestoreFullBackup(server, fullBackupPath, databaseName, useDifferential, needRelocation);
        }

        #endregion

        #region IBackupWrapper Members


        public void FixPermissions(string serverName, string userName, string password)
        {
            _cwrapper.FixPermissions(serverName, userName, password);
        }

        public void FixPermissions(string serverName)
        {
            _cwrapper.FixPermissions(serverName);
        }

        #endregion

        #region IBackupWrapper Members

        public event EventHandler<PercentCompleteEventArgs> PercentComplete;

        #endregion
    }
}
