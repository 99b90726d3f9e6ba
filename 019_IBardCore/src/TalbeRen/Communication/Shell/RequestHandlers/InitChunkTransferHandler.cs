/*
 * Starts a chunked transfer for one item on the shell's request and replies with an empty
 * file-chunk response as the acknowledgement. The request is a 32-bit unsigned size followed by
 * the item's full internal id path. Any exception from those reads or from the facade call is
 * logged and answered with an ExceptionResponse carrying ChunkTransferFailed.
 */
using System;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class InitChunkTransferHandler : ActionsWithResponseHandler
    {
        public InitChunkTransferHandler(PipeHeaders headers, IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, userActionsFacade, userQueriesFacade, requestData, loggedUserContext)
        {
        }

        private BasicResponse[] RawHandle()
        {
            try
            {
                uint fileSizeForChunkTransfer = RequestData.ReadUint32();
                InternalPath idPath = RequestData.ReadFullInternalIdPath();
                UserActionsFacade.InitChunkTransfer(fileSizeForChunkTransfer, idPath, new GuiProviderContext(PipeHeaders.Sid));
                // The zero-length array means the success reply carries no chunk data.
                return WrapSingleResponse(new GetFileChunkResponse(new byte[0]));
            }
            catch (Exception e)
            {
                // The exception details go only to the log; the shell receives just the error
                // code.
                global::Utils.Logger.WriteException(_loggedUserContext, e);
                return WrapSingleResponse(new ExceptionResponse(RequestErrorCodes.ChunkTransferFailed));
            }
        }

        public override BasicResponse[] Handle()
        {
            return CatchElementNotFoundException(RawHandle);
        }
    }
}
