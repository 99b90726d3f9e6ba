/*
 * Turns off backup for the folder named in the request. The handler resolves the internal path to
 * its visible remote path and finds the sync root elements whose target remote path equals it. It
 * then removes the first match as a backup task. It runs synchronously and returns null; if no
 * root matches, nothing is removed.
 */
using System.Collections.Generic;
using System.Linq;
using RalvoRix.Paths;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal class DisableBackupHandler : BasicRequestHandler
    {
        private readonly ITaskManagementFacade _tasksFacade;
        private readonly ISynchronizationDatabase _synchronizationDB;
        private readonly IUserQueriesFacade _queriesFacade;

        public DisableBackupHandler(
            PipeHeaders headers,
            ITaskManagementFacade tasksFacade,
            ISynchronizationDatabase syncDB,
            IUserQueriesFacade queriesFacade,
            IRequestStream requestData, 
            ILoggedUserContext loggedUserContext
        )
            : base(headers, requestData, loggedUserContext)
        {
            _tasksFacade = tasksFacade;
            _queriesFacade = queriesFacade;
            _synchronizationDB = syncDB;
        }

        public override BasicResponse[] Handle()
        {
            // The handle stays open through the lookup and the removal and is disposed afterwards.
            using (IFileSystemHandle fsHandle = _queriesFacade.ObtainFileSystemHandle(RequestData.ReadFullInternalIdPath()))
            {
                IBardVisualRemotePath visualRemotePath = fsHandle.GetRemotePath();

                var existingSyncRoots = _synchronizationDB.GetRootElements();
                // This is a deferred query, so the Any and First calls below each enumerate it and
                // run the filter again.
                var syncRootsToRemove = from sr in existingSyncRoots
                                        where sr.TargetRemotePath.Equals(visualRemotePath)
                                        select sr;

                // Only the first matching root is removed, even when several share the target
                // path.
                if (syncRootsToRemove.Any())
                    _tasksFacade.RemoveBackupTasks(new List<IBackupTask> { syncRootsToRemove.First() }, new GuiProviderContext(PipeHeaders.Sid));
            }

            return null;
        }
    }
}
