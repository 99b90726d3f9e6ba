/*
 * Renames one element after asking the user for a new name. The enable check allows this only for
 * a single writable element that is not the user root, synchronized or a special folder.
 */
using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using Language;
using RalvoRix.Paths;
namespace selriFen.Commands{
	///   Renames the specified element
	///    Name of the file, not entire directory
	public class RenameCommand : RemoteFileCommand{

		protected override Result ExecuteInternal(IList<IFileSystemHandle> objects)
        {
            try
            {
                // Only one element is renamed; a multi-selection throws, and Execute logs it and
                // shows an error.
                if (objects.Count > 1)
                {
                    throw new NotImplementedException("RenameCommand doesn't support group file renaming.");
                }
                
                var desc = objects[0];

                string oldName = desc.GetElement().Name;

                // The dialog gets the current element name and returns null when cancelled.
                string newName = GuiProvider.ShowRenameElementDialog(oldName);

                if (newName != null)
                {
                    // An empty name or one with invalid path characters raises
                    // InvalidFolderNameException.
                    if (newName == "" || !IBardVisualRemotePath.IsRemotePathPartValid(newName))
                        throw new InvalidFolderNameException(newName ?? "(null)");

                    var ret = UserActionsFacade.RenameWithIBardWithGui(null, desc.GetInternalPath(), newName, WpfGuiProvider.CurrentContext);

                    // A false return from the rename call becomes an error shown to the user.
                    if (!ret)
                        throw new InvalidOperationException(Resource.RenameFailed);

                    return new Result(true, newName);
                }

                // Cancellation returns a failed result with a null state and no message.
                return new Result(false, newName); //rename cancelled by user
            }
            catch (Exception)
            {
                throw;
            }
		}

		protected override bool CanExecuteInternal(RemoteFileGroupDescriptor desc)
		{
			return desc.Count == 1                       &&
                   !desc.ClickedItemDesc.IsUserRoot      &&
				   desc.ClickedItemDesc.IsWritable       &&
				   !desc.ClickedItemDesc.IsSynchronized  &&
                   !desc.ClickedItemDesc.IsSpecialFolder;   //Favorites and recycle bin cannot be renamed
		}
	}
}
