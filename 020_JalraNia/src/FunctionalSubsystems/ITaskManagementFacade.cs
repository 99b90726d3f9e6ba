/*
 * Groups the operations that add and remove backup and synchronization tasks of several kinds;
 * most of them take a GuiProviderContext. Progress changes are reported through the
 * TasksInProgressChanged event. RefreshPriority, declared here as well, has only three values. Its
 * other names are aliases, so ForceRefetch equals High and PreferCachedData equals Low, and no
 * comparison can tell an alias from its base name.
 */
using System;
using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.GUI;

namespace JalraNia.FunctionalSubsystems
{
    public interface ITaskManagementFacade
    {
        void AddDefaultBackupTaskIfNecessary();
        void AddDatabasesBackupTasks(List<string> databaseName, NewDBBackupParams parameters, GuiProviderContext guiCtx);
        void AddDatabasesBackupTasksWithGUI(DBBackupData data, GuiProviderContext guiCtx);
        /// <summary>
        /// localPaths is params, so callers can pass any number of paths, including none.
        /// </summary>
        void AddFilesBackupTasks(CachedFileSystem.IFileSystemHandle targetPath, NewFilesBackupParams parameters, GuiProviderContext guiCtx, params IBardLocalPath[] localPaths);
        /// <summary>
        /// The bool for content sits before the params array, since params must come last.
        /// </summary>
        void AddFilesTwoWaySynchronizationTasks(CachedFileSystem.IFileSystemHandle targetParent, NewFilesBackupParams parameters, GuiProviderContext guiCtx, bool synchrnizeContent, params IBardLocalPath[] localPaths);
        void AddNetworkLocationBackupTask(CachedFileSystem.IFileSystemHandle targetPath, IBardLocalPath localPath, NewNetworkLocationBackupParams paramteters, GuiProviderContext guiCtx);
        void RemoveBackupTasks(List<IBackupTask> tasks, GuiProviderContext guiCtx);
        void DisableBackup(IBardVisualRemotePath remotePath, GuiProviderContext guiCtx);
        void UpdateTaskCredentials(ISynchronizationRoot synchronizationRoot, Credentials credentials);
        event EventHandler<TasksInProgressChangedEventArgs> TasksInProgressChanged;
        IBardLocalPath DefaultTwoWayLocalPath { get; }
    }

    public enum RefreshPriority
    {
        /// <summary>
        /// As the first member, High is 0, so default(RefreshPriority) is High.
        /// </summary>
        High,
        Normal,
        Low,
        // Names the callers use for the same priorities.
        Highest = High,
        HighPriority = High,
        Immediate = High,
        BecauseOfHighLevelRequest = High,
        ForceRefetch = High,
        /// <summary>
        /// The only alias of Normal; every other alias maps to High or Low.
        /// </summary>
        BackgroundLong = Normal,
        BackgroundContinuous = Low,
        Lowest = Low,
        PreferCachedData = Low,
        Cached = Low
    }
}
