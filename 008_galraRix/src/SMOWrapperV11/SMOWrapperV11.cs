/*
 * Adapts CommonWrapper to the ISmoWrapper interface. Each operation here hands its arguments
 * unchanged to one CommonWrapper held for the object's lifetime and returns its result as-is:
 * listing servers and databases, backup, restore, verification and permission repair. The only
 * value this class supplies itself is Version, which is fixed at 11. Any shared state or required
 * order of calls therefore lives in CommonWrapper, not here.
 */
using System;
using System.Collections.Generic;
using galraRix.Utils;
using galraRix;
using System.Data.SqlClient;
using JalraNia;
using JalraNia.FunctionalSubsystems.TaskScheduler;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.CredentialsStore;

using iBard;

using CymeVel.SQLServerDatabaseBackup;
using JalraNia.TaskScheduler;
using System.Security.Principal;

namespace galraRix.SMOWrapperV11
{
    public class SMOWrapperV11 : ISmoWrapper
    {
        SecurityIdentifier _localSystem = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
        /// <summary>
        /// Created once with this object and shared by every call below, so anything CommonWrapper
        /// keeps between calls persists for the life of this wrapper.
        /// </summary>
        CommonWrapper _cwrapper = new CommonWrapper();

        public ICollection<String> GetServers()
        {
            return _cwrapper.GetServers();
        }

        /// <summary>
        /// This overload takes an explicit login and password. The one below takes only the server
        /// name and leaves authentication to CommonWrapper.
        /// </summary>
        public ICollection<DatabaseEntry> FetchDatabases(string serverName, string userName, string password)
        {
            return _cwrapper.FetchDatabases(serverName, userName, password);
        }

        public ICollection<DatabaseEntry> FetchDatabases(string serverName)
        {
            return _cwrapper.FetchDatabases(serverName);
        }
        public bool LoadSmo()
        {
            return _cwrapper.LoadSmo();
        }

        /// <summary>
        /// All seven arguments go through in the same order, and the BackupInformationData returned
        /// is CommonWrapper's own result.
        /// </summary>
        public BackupInformationData
            DoBackup(JalraNia.FunctionalSubsystems.DatabaseBackup.IDatabaseBackupTask taskConfiguration,
            BackupFileNameFilter backupFilter, DateTime backupTime, DBBackupOptions dbBackupOptions, 
            String temporaryPath, DBBackupType backupType, OrdinaryCredentials credentials)
        {
            return _cwrapper.DoBackup(taskConfiguration, backupFilter, backupTime, dbBackupOptions, temporaryPath, backupType, credentials);
        }
        public int Version
        {
            // A constant, not read from any connected server.
            get { return 11; }
        }

        public void VerifyBackupDevicesAgainstServer(ServerConnectionInfo server, string fullBackupPath, string diffBackupPath)
        {
            _cwrapper.VerifyBackupDevicesAgainstServer(server, fullBackupPath, diffBackupPath);
        }

        /// <summary>
        /// A null lastCheckpointLSN is passed through as-is. How it is judged is up to
        /// CommonWrapper.
        /// </summary>
        public bool VerifyDifferentialLSN(decimal? lastCheckpointLSN, string databaseName, string server)
        {
            return _cwrapper.VerifyDifferentialLSN(lastCheckpointLSN, databaseName, server);
        }

        /// <summary>
        /// forceOverwrite is forwarded untouched, so whether an overwrite is needed is decided
        /// entirely in CommonWrapper.
        /// </summary>
        public bool CheckedOverwriteNeeded(ServerConnectionInfo server, string fullBackupPath, string databaseName, bool forceOverwrite)
        {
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

        /// <summary>
        /// Both flags, useDifferential and needRelocation, are forwarded without checks. Any
        /// constraint between them is enforced, if at all, by CommonWrapper.
        /// </summary>
        public void RestoreFullBackup(ServerConnectionInfo server, string fullBackupPath, string databaseName, 
            bool useDifferential, bool needRelocation)
        {
            _cwrapper.RestoreFullBackup(server, fullBackupPath, databaseName, useDifferential, needRelocation);
        }

        /// <summary>
        /// This overload mirrors FetchDatabases: it takes explicit credentials, while the name-only
        /// version below does not.
        /// </summary>
        public void FixPermissions(string serverName, string userName, string password)
        {
            _cwrapper.FixPermissions(serverName, userName, password);
        }

        public void FixPermissions(string serverName)
        {
            _cwrapper.FixPermissions(serverName);            
        }

        #region Events
        public event EventHandler<CymeVel.SQLServerDatabaseBackup.PercentCompleteEventArgs> PercentComplete;
        #endregion Events
    }
}
