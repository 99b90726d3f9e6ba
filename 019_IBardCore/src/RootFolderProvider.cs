/*
 * Replies with one root item: a PidlData built from id 1ul, true, an empty name and
 * ItemType.Folder, wrapped in a FolderItem with 71.
 */
using IBardCore.Communication.Shell;

internal sealed class RootFolderProvider : CommandBase
{
    private PidlStreamHolder[] GetRootItems()
    {
        PidlStreamHolder[] items = new PidlStreamHolder[1];
        PidlData rootPidl = new PidlData(1ul, true, string.Empty, ItemType.Folder);
        items[0] = new FolderItem(71, rootPidl);
        return items;
    }

    public override PidlStreamHolder[] Execute()
    {
        return ExecuteSafely(new ResultProducer(GetRootItems));
    }
}
