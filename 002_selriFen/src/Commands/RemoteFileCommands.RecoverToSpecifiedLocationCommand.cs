using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.GUI;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;

namespace selriFen.Commands
{
    ///   Recovers the specified elements into a local folder the user chooses.
    public class RecoverToSpecifiedLocationCommand : RemoteFileCommand
    {
        protected override Result ExecuteInternal(IList<IFileSystemHandle> objects)
        {
            // A null or empty choice means the dialog was cancelled.
            string chosen = GuiProvider.GetPathToRestoreTo();
            if (string.IsNullOrEmpty(chosen))
                return new Result(false);

            var target = (MountedLocalPath)IBardLocalPath.Wrap(chosen);
            foreach (var fileSystemHandle in objects)
            {
                IBardVisualRemotePath remotePath = fileSystemHandle.GetRemotePath();
                UserActionsFacade.Restore(remotePath, target, remotePath.GetFileName(), WpfGuiProvider.CurrentContext, null);
            }
            return new Result(true);
        }

        protected override bool CanExecuteInternal(RemoteFileGroupDescriptor desc)
        {
            return desc.AllItemsDesc.CanBeDownloaded == true;
        }
    }
}
