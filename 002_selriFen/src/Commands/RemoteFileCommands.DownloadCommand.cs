using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.GUI;

namespace selriFen.Commands
{
    ///   Downloads the specified elements (the service asks where, for those not synchronized).
    public class DownloadCommand : RemoteFileCommand
    {
        protected override Result ExecuteInternal(IList<IFileSystemHandle> objects)
        {
            foreach (var fileSystemHandle in objects)
                UserActionsFacade.Restore(fileSystemHandle.GetRemotePath(), WpfGuiProvider.CurrentContext, null);
            return new Result(true);
        }

        protected override bool CanExecuteInternal(RemoteFileGroupDescriptor desc)
        {
            return desc.AllItemsDesc.CanBeDownloaded == true;
        }
    }
}
