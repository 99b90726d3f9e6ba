/*
 * Deletes the given elements from the remote store, one call per handle. Before that, the begin
 * step uses the shared state checker to decide whether to ask for a yes/no confirmation. The
 * enable check blocks deletion of the user root, of special items, and of items that are not
 * writable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalraNia.FunctionalSubsystems;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Exceptions;
using Language;
using Utils;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace selriFen.Commands{
	///   Deletes specified file.
	public class DeleteCommand : RemoteFileCommand{

		protected override Result BeginExecuteInternal(IList<IFileSystemHandle> objects)
		{
			try {
				// Each element is checked in turn until one needs confirmation. Extra items
				// only add a warning when a message is needed anyway.
				// An empty message means no confirmation is needed, so plain unsynchronized files
				// are deleted without asking.
				string message = "";
				foreach (var obj in objects)
				{
					if (message != "")
						break;
					// The checker is shared, so each element is loaded into it before querying.
					_checker.IdPath = obj.GetInternalPath();

					// Example: a synchronized non-empty folder gets the non-empty confirmation
					// plus the synchronized warning, and with two items selected the loop then
					// stops and the more-files warning is appended.
					if (Checker.IsFolder() && Checker.IsFolderNotEmpty())
						message =
							               string.Format(Resource.NotEmptyFolderRemovalConfirm, Checker.SysElem.Name);
					if (Checker.IsSynchronized())
					{
						if (message == "")
							message = string.Format(Resource.ElementRemovalConfirm, Checker.SysElem.Name);
						message += " " + Resource.ElementIsSynchronizedWarning;
					}
				}
				if (message != ""){
					if (objects.Count() > 1)
						message += " " + Resource.MoreFilesRemovalWarning;

					// Answering No cancels the run; any other answer proceeds.
					YesNoDialogResult result = GuiProvider.ShowYesNoDialog(message);
					if(result == YesNoDialogResult.No)
						       return new Result(false);
				}

				return new Result(true);
			}
			catch (Exception ex) {
                // A failure while checking cancels the run quietly, since the caller only stops on
                // a false begin result.
                return new Result(false, ex);
			}
		}

		protected override Result ExecuteInternal(IList<IFileSystemHandle> objects)
		{
            foreach (var fileSystemHandle in objects)
            {
                UserActionsFacade.DeleteFromIBard(new FolderChildrenIdsGroup(fileSystemHandle.GetInternalPath()), 
                                                  WpfGuiProvider.CurrentContext);
            }

            return new Result(true);
		}

		protected override bool CanExecuteInternal(RemoteFileGroupDescriptor desc)
		{
			// Only a definite false root flag allows deletion, while only a definite true special
			// flag blocks it.
			bool userRootSelected = desc.AllItemsDesc.IsUserRoot != false;
            bool containsListForOfflineUsage = desc.AllItemsDesc.IsSpecial == true;
            
            return desc.ClickedItemDesc.IsWritable
                && !userRootSelected
                && desc.ClickedItemDesc.IsWritable
                && !containsListForOfflineUsage;
		}
	}
}
