/*
 * Runs the user's execute-locally action against the target folder taken from the context, in two
 * steps. Prepare captures the folder path, and Execute passes that path, with the pipe session's
 * Sid, to the user actions facade.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.GUI;

internal sealed class LocalFileAction : BackgroundActionBase
{
    public LocalFileAction(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserActionsFacade actions, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, JalraNia.HighLevelLogic.GUI.IGuiDispatcher dispatcher, Utils.ILoggedUserContext userContext)
        : base(headers, actions, queries, itemData, dispatcher, userContext)
    {
    }

    private InternalPath destinationDir;

    protected override void Prepare()
    {
        destinationDir = GetContext().CorrespondingTargetFolderInternalPath;
    }

    protected override void Execute()
    {
        // If Prepare has not run, destinationDir is still null here.
        GetUserActions().ExecuteFileLocally(destinationDir,
                                            new GuiProviderContext(GetPipeHeaders().Sid));
    }
}
