/*
 * Renames the item at the context's target path to the context's new name and replies with whether
 * the rename succeeded.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;

internal sealed class RenameItemsProvider : CommandHandlerBase
{
    private PidlStreamHolder[] Rename()
    {
        InternalPath sourcePath = GetContext().CorrespondingTargetFolderInternalPath;
        string newName = GetContext().NewName;
        return ExecuteSafely(() =>
        {
            // The cast gives null a compile-time type for overload resolution, and no subtree
            // handle is passed.
            bool renamed = GetUserActions().RenameWithIBardWithGui((ISynchronizationDatabaseSubtreeHandle)null, sourcePath, newName, new GuiProviderContext(GetPipeHeaders().Sid));
            return WrapSingle(new RenameResultItems(renamed));
        });
    }

    public override PidlStreamHolder[] Execute()
    {
        return ExecuteSafely(new ResultProducer(Rename));
    }
}
