/*
 * Reports the end of a chunk transfer. ReadParams takes a transfer ID and a success flag from the
 * request. HandleAction, run later on a pool thread by ActionsHandler, passes both to
 * ChunkTransferEnded together with a GUI context for the request's Sid.
 */
using IBardCore.Communication.Pipes;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class ChunkTransferEndedMessageRequestHandler : ActionsHandler
    {
        private uint _transferId;
        private bool _success;

        public ChunkTransferEndedMessageRequestHandler(
            PipeHeaders headers,
            IUserActionsFacade userActionsFacade,
            IUserQueriesFacade userQueriesFacade,
            IRequestStream requestData, 
            IGuiDispatcher guiProvider,
            ILoggedUserContext loggedUserContext
        )
            : base(headers, userActionsFacade, userQueriesFacade, requestData, guiProvider, loggedUserContext)
        {
        }

        protected override void ReadParams()
        {
            _transferId = RequestData.ReadUint32();
            _success = RequestData.ReadBool();
        }

        protected override void HandleAction()
        {
            // Builds a new context from PipeHeaders.Sid instead of reusing bp; both are built from
            // the same Sid.
            UserActionsFacade.ChunkTransferEnded(_transferId, _success, new GuiProviderContext( PipeHeaders.Sid ));
        }
    }
}
