/*
 * Handles a request to share one element. ReadParams reads the element's id path into a field.
 * HandleAction then asks the actions facade to share it, passing a GUI context built from the
 * caller's pipe Sid.
 */
using IBardCore.Communication.Pipes;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers {
  /// <summary>
  /// Handler of the "Share element" request.
  /// </summary>
  internal sealed class ShowFileSharingGuiHandler : ActionsHandler {
    private InternalPath _itemToShare;

    public ShowFileSharingGuiHandler(PipeHeaders headers, IUserActionsFacade actionPerformer,
                                     IUserQueriesFacade userQueriesFacade, IRequestStream requestStream,
                                     IGuiDispatcher guiProvider,
                                     ILoggedUserContext loggedUserContext)
      : base(
        headers, actionPerformer, userQueriesFacade, requestStream, guiProvider, loggedUserContext) {
    }

    protected override void ReadParams() {
      // The request carries a single id path, which BinaryRequestStream reads as a uint32 count
      // followed by that many 8-byte ids. HandleAction uses this field, so ReadParams must run
      // first.
      _itemToShare = RequestData.ReadFullInternalIdPath();
    }

    protected override void HandleAction() {
      UserActionsFacade.ShareFile( _itemToShare,
                                  new GuiProviderContext(PipeHeaders.Sid));
    }
  }
}
