using System;
using System.Collections.Generic;
using System.Windows.Controls;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using Language;
using Utils;
namespace selriFen.Commands{
	///   Adds a new virtual folder to the specified folder
	///  
	///   New virtual folders cannot be created synchronized
	///  
	public class AddFolderCommand : RemoteFileCommand{

		protected override Result ExecuteInternal(IList<IFileSystemHandle> objects) {
            // Only one target folder is accepted, which matches the single-item rule in
            // CanExecuteInternal.
            if (objects.Count > 1)
            {
                throw new NotSupportedException("AddFolderCommand doesn't support adding folders in multiple places");
            }

            var desc = objects[0];

			// A null name means the dialog was cancelled.
			string name = GuiProvider.ShowAddElementDialog();
			if(name != null){
				// The folder is created unencrypted, and the successful Result carries the new
				// name as State.
				UserActionsFacade.CreateFolder(desc.GetInternalPath(),
											  name,
                                              JalraNia.FunctionalSubsystems.Crypt.EncryptionType.none);
				return new Result(true, name);
			}

			return new Result(false); //user can press Cancel, so do not throw an exception nor display a message
		}

		protected override bool CanExecuteInternal(RemoteFileGroupDescriptor desc){
			return
                desc.Count == 1   && 
                desc.ClickedItemDesc.IsFolder            &&
				!desc.ClickedItemDesc.IsVirtualFolder    && //new folders cannot be added here
				desc.ClickedItemDesc.IsWritable          &&
				!desc.ClickedItemDesc.IsSynchronized;       //for synchronized elements this command is not applicable
		}
	}
}
