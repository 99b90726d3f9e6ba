/*
 * Serves as the single disposable entry point of the SQL Server backup feature. It exposes the
 * feature's configuration, server info, profile and logged-user context. It also provides
 * operations to add, remove and update database tasks, to run a backup of one database at once,
 * and to add backups for the databases of a server that a filter allows.
 */
using System;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.TaskScheduler;
using Utils;

namespace JalraNia.FunctionalSubsystems.DatabaseBackup
{
    public interface ISQLServerBackupFeature : IDisposable
    {
        bool Enabled { get; }
        IDatabaseBackupConfiguration BackupConfiguration { get; }
        ISQLServerInfo SQLServerInfo { get; }
        ProfileConfiguration ProfileConfiguration { get; }
        ILoggedUserContext LoggedUserContext { get; }
        void AddNewDatabaseBackupTask(string databaseNames, NewDBBackupParams parameters, GuiProviderContext guiCtx);
        void RemoveDatabaseBackupTask(IDatabaseBackupTask task);
        /// <summary>
        /// The limit is passed apart from the task rather than read from one of its properties.
        /// </summary>
        void UpdateDatabaseBackupTask(IDatabaseBackupTask task, uint maxBackupsLimit);
        /// <summary>
        /// Returns an IDisposable; disposing it releases the lock for that server and database, so
        /// wrap the work in a using block.
        /// </summary>
        IDisposable AccuireDatabaseOperationLock(string server, string database);        
        void SynchronizeNow(string serverName, string databaseName, ITransferGroup transferGroup, GuiProviderContext guiCtx);
        void SynchronizeNow(string serverName, string databaseName, DBBackupOptions backupOptions, ITransferGroup transferGroup, GuiProviderContext guiCtx);
        void AddNewDatabasesBackups(string server, IFileFilter filter, GuiProviderContext guiCtx);
    }
}
