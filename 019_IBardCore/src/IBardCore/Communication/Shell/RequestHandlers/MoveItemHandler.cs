/*
 * Handles a move request. ReadParams decodes the group of items to move and then the target
 * parent's id path. HandleAction hands both to MoveInIBard, with a GUI context built from the
 * caller's pipe Sid.
 */
using IBardCore.Communication.Pipes;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers {
  /// <summary>
  /// Handler of the "Move given item(s)" request.
  /// </summary>
  internal sealed class MoveItemHandler : IdsListHandler {
    private FolderChildrenIdsGroup _idPathsGroup;
    private InternalPath _newParent;

    public MoveItemHandler(PipeHeaders headers, IUserActionsFacade userActionsFacade,
                           IUserQueriesFacade userQueriesFacade,
                           IRequestStream requestData,
                           IGuiDispatcher guiProvider, ILoggedUserContext loggedUserContext)
      : base(headers, userActionsFacade, userQueriesFacade, requestData, guiProvider, loggedUserContext) {
    }

    protected override void ReadParams() {
      _idPathsGroup = ReadIdPathsGroup();
      // The target parent follows the items group in the stream, so this read must come second.
      // HandleAction depends on both fields being set here.
      _newParent = RequestData.ReadFullInternalIdPath();
    }

    protected override void HandleAction() {
      UserActionsFacade.MoveInIBard(_idPathsGroup, _newParent, new GuiProviderContext(PipeHeaders.Sid));
    }
  }
}
