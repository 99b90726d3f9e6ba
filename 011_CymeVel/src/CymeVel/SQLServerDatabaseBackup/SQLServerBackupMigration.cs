/*
 * Adds one new server backup task for each distinct server named by the tasks already in the
 * backup configuration. GetServers collects the server names, and Migrate builds one task per name
 * using server authentication, the profile's default backup folder wrapped as a remote path, and
 * the synchronization database's default filter id.
 */
using RalvoRix.Paths;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using System.Collections.Generic;

namespace CymeVel.SQLServerDatabaseBackup
{
    public class SQLServerBackupMigration
    {
        public SQLServerBackupMigration(IDatabaseBackupConfiguration backupConfiguration, ProfileConfiguration profileConfiguration, ISynchronizationDatabase synchronizationDatabase)
        {
            BackupConfiguration = backupConfiguration;
            ProfileConfiguration = profileConfiguration;
            SynchronizationDatabase = synchronizationDatabase;
        }

        public IDatabaseBackupConfiguration BackupConfiguration { get; private set; }

        public ProfileConfiguration ProfileConfiguration { get; private set; }

        public ISynchronizationDatabase SynchronizationDatabase { get; private set; }

        public void Migrate()
        {
            IDatabaseServerTask task = null;

            // The server list is fully built before any task is added, so tasks added here never
            // feed back into this loop.
            foreach (string server in GetServers())
            {
                task = SQLServerDatabaseBackup.BackupConfiguration.ServerBackupTask.CreateNewBackupTask(server, AuthenticationType.ServerAuthentication, null, null, CymeVelVisualRemotePath.Wrap(this.ProfileConfiguration.DefaultBackupFolder), 0, false, false, false, 1, null, this.SynchronizationDatabase.GetDefaultFilter().Id);

                this.BackupConfiguration.AddServerBackup(task);
            }
        }

        private List<string> GetServers()
        {
            List<string> retour = new List<string>();
            string server = null;
            foreach (IDatabaseBackupTask task in this.BackupConfiguration.GetAllTasks())
            {
                server = task.Server;

                // List.Contains compares strings by ordinal, case-sensitive equality, so "SRV" and
                // "srv" both stay, while a repeated null is kept once.
                if (retour.Contains(server))
                {
                    continue;
                }

                retour.Add(server);
            }

            return retour;
        }
    }
}
