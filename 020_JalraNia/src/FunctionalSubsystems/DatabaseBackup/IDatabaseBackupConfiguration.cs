/*
 * Keeps the backup setup for databases as two task kinds: per-database IDatabaseBackupTask and
 * per-server IDatabaseServerTask, with operations to add, find, update and remove them. Database
 * tasks can be found by server and database name, by an id on the server, or as all tasks of one
 * server. GetAllSchedules and RemoveSchedule are marked Obsolete and are not part of normal task
 * handling.
 */
using System;
using System.Collections.Generic;
using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.CredentialsStore;

namespace JalraNia.FunctionalSubsystems.DatabaseBackup
{
    /// <summary>
    /// Extends IDisposable, so whoever owns an instance must dispose it.
    /// </summary>
    public interface IDatabaseBackupConfiguration : IDisposable
    {
        /// <summary>
        /// The credentials store receives the login data for the new task; a new server task keeps
        /// the given limit of backups on the server.
        /// </summary>
        IDatabaseBackupTask AddNewTask(IDatabaseBackupTask backupTask, ICredentialsStore credentialsStore, uint maxBackupsOnServer);
        IDatabaseServerTask AddServerBackup(IDatabaseServerTask serverTask);
        ICollection<IDatabaseBackupTask> GetAllTasks();
        /// <summary>
        /// Returns a single task for one server and database pair, while GetAllTasksFromServer
        /// returns all tasks of a server.
        /// </summary>
        IDatabaseBackupTask GetTaskFromServer(string servName, string dbName);
        IDatabaseBackupTask GetTaskFromServer(long idOnServer);        
        ICollection<IDatabaseBackupTask> GetAllTasksFromServer(string serverName);
        void UpdateTaskData(IDatabaseBackupTask task);
        void UpdateServerBackupTask(IDatabaseServerTask task);
        void RemoveTask(IDatabaseBackupTask task);
        void UpdateLastBackupInfoOnly(IDatabaseBackupTask task);
        [Obsolete("Tylko do migracji")]
        ProfiledItemsCollection<DBBackupScheduleData> GetAllSchedules();
        [Obsolete("Tylko do migracji")]
        void RemoveSchedule(DBBackupScheduleData schedule);
        /// <summary>
        /// Takes the compression flag as its own argument, beside the task whose Compression
        /// property it concerns.
        /// </summary>
        void SetCompression(IDatabaseBackupTask task, bool compression);
        IDatabaseServerTask GetServerTask(string serverName);
        ICollection<IDatabaseServerTask> GetAllServerTasks();
    }
}
