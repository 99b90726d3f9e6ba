/*
 * Reads a version-control command from a shell pipe request and passes it to the user-actions
 * facade for one item. The request body holds a 32-bit operation code and then the item's full
 * internal id path. Both are read before the switch, so the stream is consumed the same way
 * whatever the code is. Each branch passes a GUI context built from the pipe header's Sid.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class DoVersionControlOperationRequestHandler : BasicRequestHandler
    {
        private readonly IUserActionsFacade _userActionsFacade;

        public DoVersionControlOperationRequestHandler(PipeHeaders headers, IUserActionsFacade userActionsFacade, IRequestStream requestData, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, requestData, loggedUserContext)
        {
            _userActionsFacade = userActionsFacade;
        }

        public override BasicResponse[] Handle()
        {
            // A code outside 1–4 matches no case below, so the request is read in full and then
            // ignored.
            OperationId operationId = (OperationId)RequestData.ReadInt32();
            InternalPath path = RequestData.ReadFullInternalIdPath();
            switch (operationId)
            {
                case OperationId.TurnOnVersionControl:
                    _userActionsFacade.TurnOnVersionControl(path, new GuiProviderContext(PipeHeaders.Sid));
                    break;
                case OperationId.TurnOffVersionControl:
                    _userActionsFacade.TurnOffVersionControl(path, new GuiProviderContext(PipeHeaders.Sid));
                    break;
                case OperationId.ShowPreviousVersions:
                    _userActionsFacade.ShowPreviousVersions(path, new GuiProviderContext(PipeHeaders.Sid));
                    break;
                case OperationId.RemoveAllPreviousVersions:
                    _userActionsFacade.DeleteAllPreviousVersions(path, new GuiProviderContext(PipeHeaders.Sid));
                    break;
            }

            // Every operation, including an unmatched code, returns null rather than response
            // messages.
            return null;
        }

        /// <summary>
        /// These numeric values are the operation codes read from the wire, so renumbering them
        /// changes how incoming requests are interpreted.
        /// </summary>
        private enum OperationId
        {
            TurnOnVersionControl = 1,
            TurnOffVersionControl = 2,
            ShowPreviousVersions = 3,
            RemoveAllPreviousVersions = 4
        }
    }
}
