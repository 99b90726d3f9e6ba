/*
 * Restores one or more items on the shell's request, either in place or into a folder the user
 * picks. ReadParams decodes the item count, an ask-for-destination flag and the id paths into
 * fields. HandleAction reads those fields, so ReadParams has to run first. All GUI calls share one
 * GuiProviderContext built from the header Sid in the constructor.
 */
using System;
using System.Collections.Generic;
using RalvoRix.Paths;
using IBardCore.Communication.Pipes;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using Utils;
using JalraNia.HighLevelLogic.GUI;
using RalvoRix.Paths.LocalPaths;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class RecoverItemsHandler : ActionsHandler
    {
        private readonly IGuiDispatcher _guiProvider;
        private readonly GuiProviderContext _guiCtx;
        /// <summary>
        /// The count read from the wire; it only drives the read loop in ReadParams.
        /// </summary>
        private uint _itemsCount;
        private bool _queryAboutDestination;
        private List<InternalPath> _items;

        public RecoverItemsHandler(PipeHeaders headers, IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade, IRequestStream requestStream,
            IGuiDispatcher guiProvider, global::Utils.ILoggedUserContext loggedUserContext):
            base(headers, userActionsFacade, userQueriesFacade, requestStream, guiProvider, loggedUserContext)
        {
           _guiProvider = guiProvider;
           _guiCtx = new GuiProviderContext(headers.Sid);
        }

        protected override void ReadParams()
        {
            this._itemsCount = RequestData.ReadUint32();
            this._queryAboutDestination = RequestData.ReadBool();

            _items = new List<InternalPath>();
            // A uint loop variable matches the unsigned count; with a count of zero, _items stays
            // empty and HandleAction restores nothing.
            for (uint i = 0; i < _itemsCount; ++i)
            {
                InternalPath idPath = RequestData.ReadFullInternalIdPath();
                _items.Add(idPath);
            }
        }

        protected override void HandleAction()
        {
            MountedLocalPath restoreDestinationPath = null;
            // The destination folder is asked for once, before the loop, so every item is restored
            // into the same folder.
            if (_queryAboutDestination)
            {
                String restoreDestinationFolder = _guiProvider.GetGui(_guiCtx).GetPathToRestoreTo();
                restoreDestinationPath = MountedLocalPath.Wrap(restoreDestinationFolder);
            }

            foreach (InternalPath path in _items)
            {
                // Each item gets its own file-system handle, disposed in the finally block even if
                // Restore throws. An exception still stops the loop, so later items are not
                // restored.
                var handle = UserQueriesFacade.ObtainFileSystemHandle(path);
                try
                {
                    if (_queryAboutDestination)
                    {
                        // Restores into the chosen folder under the item's own file name.
                        UserActionsFacade.Restore(handle.GetRemotePath(), restoreDestinationPath, handle.GetRemotePath().GetFileName(), _guiCtx);
                    }
                    else
                    {
                        UserActionsFacade.Restore(handle.GetRemotePath(), _guiCtx);
                    }
                }
                finally
                {
                    if (handle != null)
                    {
                        handle.Dispose();
                    }
                }
            }
        }
    }
}
