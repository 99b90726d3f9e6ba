/*
 * Restores each given element through its remote path, enabled only when all selected items can be
 * downloaded and are synchronized.
 */
using System.Collections.Generic;
using System.Linq;
using JalraNia.FunctionalSubsystems;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace selriFen.Commands{
	///   Recovers file from iBard.
    public class RecoverToOrginalLocationCommand : RemoteFileCommand{

		protected override Result ExecuteInternal(IList<IFileSystemHandle> objects)
		{
            foreach (var fileSystemHandle in objects)
            {
                UserActionsFacade.Restore(fileSystemHandle.GetRemotePath(), WpfGuiProvider.CurrentContext, null);
            }

            return new Result(true);
		}

		protected override bool CanExecuteInternal(RemoteFileGroupDescriptor desc)
		{
            // Both flags are compared with true, so anything but a definite true disables the
            // command.
            if (desc.AllItemsDesc.CanBeDownloaded == true)
                return desc.AllItemsDesc.IsSynchronized == true;
            
            return false;
		}
	}
}
