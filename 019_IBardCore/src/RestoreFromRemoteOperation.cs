/// <summary>
/// Restores remote items to the local machine as a background action. Prepare reads an item count
/// from the context's cookie, a pinned flag, and that many internal paths. Execute then, when the
/// flag is set, asks the GUI once for a destination and restores each item there under its remote
/// file name. Otherwise it calls the Restore overload that takes no target.
/// </summary>
internal sealed class RestoreFromRemoteOperation : BackgroundActionBase {
    private readonly JalraNia.HighLevelLogic.GUI.IGuiDispatcher dispatcher;
    private readonly JalraNia.HighLevelLogic.GUI.GuiProviderContext restoreContext;
    private uint itemCount;
    private bool restoreToChosenPath;
    private System.Collections.Generic.List<JalraNia.FunctionalSubsystems.CachedFileSystem.InternalPath> remotePaths;
    public RestoreFromRemoteOperation(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserActionsFacade actions, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, JalraNia.HighLevelLogic.GUI.IGuiDispatcher guiDispatcher, Utils.ILoggedUserContext userContext) : base(headers, actions, queries, itemData, guiDispatcher, userContext) {
        dispatcher = guiDispatcher;
        // A single GUI context, built from headers.Sid, is shared by the path prompt and by every
        // Restore call.
        restoreContext = new JalraNia.HighLevelLogic.GUI.GuiProviderContext(headers.Sid);
    }
    protected override void Prepare() {
        itemCount = GetContext().GetCookie();
        restoreToChosenPath = GetContext().IsPinned();
        remotePaths = new System.Collections.Generic.List<JalraNia.FunctionalSubsystems.CachedFileSystem.InternalPath>();
        // A count of 0 leaves the list empty, so nothing is restored, though a pinned request
        // still prompts for a path first.
        for (uint i = 0u; i < itemCount; i++) {
            JalraNia.FunctionalSubsystems.CachedFileSystem.InternalPath remotePath = GetContext().__n5defc1d0b18eec883f453739();
            remotePaths.Add(remotePath);
        }
    }
    protected override void Execute() {
        RalvoRix.Paths.LocalPaths.MountedLocalPath target = null;
        string targetPath;
        // The destination is asked for once, before the loop, and the same target is used for
        // every item.
        if (restoreToChosenPath) {
            targetPath = dispatcher.GetGui(restoreContext).GetPathToRestoreTo();
            target = RalvoRix.Paths.LocalPaths.MountedLocalPath.Wrap(targetPath);
        }
        foreach (JalraNia.FunctionalSubsystems.CachedFileSystem.InternalPath remotePath in remotePaths) {
            // Each item gets its own handle, which is disposed right after that item's Restore
            // call.
            using (JalraNia.FunctionalSubsystems.CachedFileSystem.IFileSystemHandle handle = GetUserQueries().ObtainFileSystemHandle(remotePath)) {
                if (restoreToChosenPath) {
                    GetUserActions().Restore(handle.GetRemotePath(), target, ((RalvoRix.Paths.IBardPath)handle.GetRemotePath()).GetFileName(), restoreContext, (JalraNia.FunctionalSubsystems.TransferTasksManagement.IDownloadOverwriteDecisionProvider)null);
                } else {
                    GetUserActions().Restore(handle.GetRemotePath(), restoreContext, (JalraNia.FunctionalSubsystems.TransferTasksManagement.IDownloadOverwriteDecisionProvider)null);
                }
            }
        }
    }
}
