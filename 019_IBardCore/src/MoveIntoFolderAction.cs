/*
 * Moves the selected items into the context's target folder. InitializeState captures both the
 * items and the folder before RunAction hands them, with the pipe session's Sid, to MoveInIBard.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;

internal sealed class MoveIntoFolderAction : ActionBase
{
    private FolderChildrenIdsGroup selectedItems;

    private InternalPath destinationDir;

    protected override void InitializeState()
    {
        selectedItems = GetSelectedItems();
        destinationDir = GetContext().CorrespondingTargetFolderInternalPath;
    }

    protected override void RunAction()
    {
        GetUserActions().MoveInIBard(selectedItems, destinationDir,
                                     new GuiProviderContext(GetPipeHeaders().Sid));
    }
}
