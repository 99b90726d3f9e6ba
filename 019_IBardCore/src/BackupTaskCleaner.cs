/*
 * Handles a pipe request that removes the backup task for a folder. The request's internal path is
 * turned into a file system handle, the handle's remote path is matched against the
 * synchronization database's root elements, and the first match is removed through task management
 * for the requesting session. The method returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using RalvoRix.Paths;
using Utils;

sealed class BackupTaskCleaner : CommandBase {
    ITaskManagementFacade taskManagement;
    ISynchronizationDatabase synchronizationDatabase;
    IUserQueriesFacade userQueries;
    
    public BackupTaskCleaner(PipeHeaders headers, ITaskManagementFacade tasks,
        ISynchronizationDatabase database, IUserQueriesFacade queries, IFileItemData itemData,
        ILoggedUserContext userContext) : base(headers, itemData, userContext) {
        taskManagement = tasks;
        userQueries = queries;
        synchronizationDatabase = database;
    }
    
    public override PidlStreamHolder[] ProcessRequest() {
        // The handle is disposed when the using block ends, which happens after any removal.
        using (var handle = userQueries.ObtainFileSystemHandle(GetContext().GetInternalPath())) {
            IBardVisualRemotePath remotePath = handle.GetRemotePath();
            ICollection<ISynchronizationRoot> roots = synchronizationDatabase.GetRootElements();
            // Roots are matched by Equals on their target remote path; Where is lazy, so Any and
            // First each run the filter.
            IEnumerable<ISynchronizationRoot> matching = roots.Where(root =>
                (root.TargetRemotePath.Equals(remotePath)));
            if (matching.Any()) {
                // Only the first matching root is removed, even when several share the path, and
                // the cast throws if that root is not an IBackupTask.
                taskManagement.RemoveBackupTasks(new List<IBackupTask>() {
                    (IBackupTask)matching.First()
                }, new GuiProviderContext(GetPipeHeaders().Sid));
            }
        }
        return null;
    }
}
