/*
 * Handles a request to delete a group of items. ReadParams decodes the group of id paths from the
 * request stream into a field. HandleAction then passes that group to the actions facade, together
 * with a GUI context built from the caller's pipe Sid.
 */
using IBardCore.Communication.Pipes;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
  /// <summary>
  /// Handler of the "permanently deleting given item(s)" request.
  /// </summary>
  internal sealed class DeleteFileHandler : IdsListHandler
  {
    private FolderChildrenIdsGroup _deletedElementsGroup;
    
    public DeleteFileHandler(PipeHeaders headers, IUserActionsFacade userActionsFacade,
                             IUserQueriesFacade userQueriesFacade, IRequestStream requestData,
                             IGuiDispatcher guiProvider, ILoggedUserContext loggedUserContext)

      : base( headers, userActionsFacade, userQueriesFacade, requestData, guiProvider, loggedUserContext)
    {}

    protected override void ReadParams()
    {
      // HandleAction reads this field, so ReadParams must run before it.
      _deletedElementsGroup = ReadIdPathsGroup();
    }

    protected override void HandleAction()
    {
      UserActionsFacade.DeleteFromIBard( _deletedElementsGroup,
                                        new GuiProviderContext(PipeHeaders.Sid));
    }
  }
}
