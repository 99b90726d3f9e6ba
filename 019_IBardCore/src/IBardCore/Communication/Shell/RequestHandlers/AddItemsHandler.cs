/*
 * Handles a shell request to add local items into an internal folder, running through
 * ActionsHandler so the call returns before the work is done. ReadParams decodes the target folder
 * path, an item count, an effect flag and that many path strings, in that order. HandleAction runs
 * later on a pool thread: it resolves the folder to its remote path and passes the list to
 * CopyToIBard with no encryption.
 */
using System.Collections.Generic;
using RalvoRix.Paths;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class AddItemsHandler : ActionsHandler
    {
        private InternalPath _targetParentFolder;
        private uint _itemsCount;
        private AddItemEffect _addItemsEffect;

        private List<IBardLocalPath> _addedItems;

        public AddItemsHandler(
            PipeHeaders headers,
            IUserActionsFacade actionsFacade,
            IUserQueriesFacade userQueriesFacade,
            IRequestStream requestData, 
            IGuiDispatcher guiProvider,
            ILoggedUserContext loggedUserContext
        )
            : base(headers, actionsFacade, userQueriesFacade, requestData, guiProvider, loggedUserContext)
        {
        }

        protected override void ReadParams()
        {
            _targetParentFolder = RequestData.ReadFullInternalIdPath(); 
            _itemsCount = RequestData.ReadUint32();

            // A value of 1 means move; 0 and any other value fall back to copy, so an unexpected
            // flag never fails the request.
            switch (RequestData.ReadUint32())
            {
                case 1 : _addItemsEffect = AddItemEffect.Move; break;
                case 0 : 
                default: _addItemsEffect = AddItemEffect.Copy; break;
            }

            _addedItems = new List<IBardLocalPath>();
            for (uint i = 0; i < _itemsCount; i++)
            {
                string bufferedItem = RequestData.ReadString();
                _addedItems.Add(IBardLocalPath.Wrap(bufferedItem));
            }
        }

        protected override void HandleAction()
        {
            // The handle stays open until CopyToIBard returns and is disposed afterwards. bp
            // carries the caller's Sid for any GUI interaction the copy needs.
            using (IFileSystemHandle parentHandle = UserQueriesFacade.ObtainFileSystemHandle(_targetParentFolder))
                UserActionsFacade.CopyToIBard(
                    parentHandle.GetRemotePath(),
                    _addedItems,
                    _addItemsEffect,
                    EncryptionType.None,
                    false,
                    false,
                    bp,
                    null
            );
        }
    }
}
