/*
 * Shares a file in the background: Prepare reads the internal path from the request, and Execute
 * later asks user actions to share that file for the requesting session.
 */
using IBardCore.Communication.Pipes;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

sealed class ShareFileAction : BackgroundActionBase {
    InternalPath path;
    
    protected override void Prepare() {
        path = GetContext().GetInternalPath();
    }
    
    protected override void Execute() {
        GetUserActions().ShareFile(path, new GuiProviderContext(GetPipeHeaders().Sid));
    }
}
