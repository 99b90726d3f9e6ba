/*
 * Opens a properties or permissions window for an item on the shell's request. The request carries
 * the full internal id path and then a 32-bit window-type code. The code is cast to
 * ShowRelatedWindowType and dispatched to the matching facade call. A code matching neither case
 * does nothing, and null is returned in every case.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    class ShowPropertiesWidowHandler : BasicRequestHandler
    {
        IUserActionsFacade _userActionsFacade;

        public ShowPropertiesWidowHandler(PipeHeaders headers, IUserActionsFacade actionsFacade,
            IRequestStream requestData, global::Utils.ILoggedUserContext loggedUserContext)
             : base(headers, requestData, loggedUserContext)
        {
            _userActionsFacade = actionsFacade;
        }

        public override BasicResponse[] Handle()
        {
            InternalPath itemIdPath = RequestData.ReadFullInternalIdPath();
            // Here the path comes before the type code, the reverse of the version-control
            // request's layout.
            ShowRelatedWindowType windowType = (ShowRelatedWindowType)RequestData.ReadUint32();

            switch (windowType) {
                case ShowRelatedWindowType.PropertiesWindow:
                    _userActionsFacade.ShowFileProperties(itemIdPath, new GuiProviderContext(PipeHeaders.Sid));
                    break;
                case ShowRelatedWindowType.PermissionsWindow:
                    _userActionsFacade.ShowPermissions(itemIdPath, new GuiProviderContext(PipeHeaders.Sid));
                    break;
            }
            return null;
        }
    }
}
