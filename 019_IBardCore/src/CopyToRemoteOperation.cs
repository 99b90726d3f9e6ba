/// <summary>
/// Copies local files into a remote folder as a background action. Prepare reads from the context,
/// in order, the target path, an item count from the cookie, a second cookie that picks the add
/// effect, and then one label per item as a local path. Execute opens a file-system handle on the
/// target, queues the copy through the actions facade, and then notifies the GUI.
/// </summary>
internal sealed class CopyToRemoteOperation : BackgroundActionBase {
    public CopyToRemoteOperation(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserActionsFacade actions, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, JalraNia.HighLevelLogic.GUI.IGuiDispatcher dispatcher, Utils.ILoggedUserContext userContext)
        : base(headers, actions, queries, itemData, dispatcher, userContext) {
    }

    private JalraNia.FunctionalSubsystems.CachedFileSystem.InternalPath targetPath;
    private uint itemCount;
    private JalraNia.HighLevelLogic.AddItemEffect addEffect;
    private System.Collections.Generic.List<RalvoRix.Paths.IBardLocalPath> localPaths;
    protected override void Prepare() {
        targetPath = GetContext().GetInternalPath();
        itemCount = GetContext().GetCookie();
        // A second GetCookie call picks the effect: 1 gives effect 1, and any other value gives 0.
        switch (GetContext().GetCookie()) {
        case 1:
            addEffect = (JalraNia.HighLevelLogic.AddItemEffect)1;
            break;
        default:
            addEffect = (JalraNia.HighLevelLogic.AddItemEffect)0;
            break;
        }
        localPaths = new System.Collections.Generic.List<RalvoRix.Paths.IBardLocalPath>();
        // One label is read for each counted item, so a count of 0 leaves the list empty.
        for (uint i = 0u; i < itemCount; i++) {
            string localPath = GetContext().GetLabel();
            localPaths.Add(RalvoRix.Paths.IBardLocalPath.Wrap(localPath));
        }
    }
    protected override void Execute() {
        // The handle is disposed when the using block ends, which is after both the copy request
        // and the GUI notification.
        using (JalraNia.FunctionalSubsystems.CachedFileSystem.IFileSystemHandle handle = GetUserQueries().ObtainFileSystemHandle(targetPath)) {
            GetUserActions().CopyToIBard(handle.GetRemotePath(), localPaths, addEffect, new JalraNia.RemoteCommunication.RemoteFileDescription((JalraNia.FunctionalSubsystems.Crypt.EncryptionType)0, false, false), false, guiContext, (JalraNia.FunctionalSubsystems.TransferTasksManagement.IUploadOverwriteDecisionProvider)null);
            // A failure while notifying the GUI is logged and swallowed, so it does not propagate
            // out of Execute after the copy was already queued.
            try {
                guiDispatcher.GetGui(guiContext).NotifyCopyEnqueued();
            } catch (System.Exception ex) {
                Utils.Logger.WriteException(ex);
            }
        }
    }
}
