using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.GUI;

namespace selriFen.Commands
{
    ///   Turns on keeping previous versions for the specified element.
    public class EnableVersioningCommand : RemoteFileCommand
    {
        protected override Result ExecuteInternal(IList<IFileSystemHandle> objects)
        {
            foreach (var fileSystemHandle in objects)
                UserActionsFacade.TurnOnVersionControl(fileSystemHandle.GetInternalPath(), WpfGuiProvider.CurrentContext);
            return new Result(true);
        }

        protected override bool CanExecuteInternal(RemoteFileGroupDescriptor desc)
        {
            return desc.Count == 1 && desc.ClickedItemDesc.IsWritable && !desc.ClickedItemDesc.IsVersioned;
        }
    }
}
