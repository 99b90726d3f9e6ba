using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.GUI;

namespace selriFen.Commands
{
    ///   Stops the backup whose remote root is the specified folder.
    public class DisableBackupCommand : RemoteFileCommand
    {
        protected override Result ExecuteInternal(IList<IFileSystemHandle> objects)
        {
            foreach (var fileSystemHandle in objects)
                TasksFacade.DisableBackup(fileSystemHandle.GetRemotePath(), WpfGuiProvider.CurrentContext);
            return new Result(true);
        }

        protected override bool CanExecuteInternal(RemoteFileGroupDescriptor desc)
        {
            return desc.Count == 1 && desc.ClickedItemDesc.IsSynchronizationRoot;
        }
    }
}
