/*
 * Renames an item on the shell's request and replies with the boolean result from the facade. The
 * request carries the item's full internal id path and then the new name without extension. The
 * rename goes through RenameWithIBardWithGui with a null first argument and a GUI context from the
 * header Sid. Handle wraps RawHandle in CatchElementNotFoundException.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using System;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class RenameItemHandler : ActionsWithResponseHandler
    {
        public RenameItemHandler(PipeHeaders headers, IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, userActionsFacade, userQueriesFacade, requestData, loggedUserContext)
        {
        }

        private BasicResponse[] RawHandle()
        {
            InternalPath sourcePath = RequestData.ReadFullInternalIdPath();
            // Read after the path; swapping these two reads would misparse the request.
            String newFilenameWithoutExtension = RequestData.ReadString();
            bool operationResult = UserActionsFacade.RenameWithIBardWithGui(null, sourcePath, newFilenameWithoutExtension, new GuiProviderContext(PipeHeaders.Sid));
            return WrapSingleResponse(new RenameItemResponse(operationResult));
        }

        public override BasicResponse[] Handle()
        {
            return CatchElementNotFoundException(RawHandle);
        }
    }
}
