/*
 * Answers whether a folder has any child folders by listing its subdirectories and replying with a
 * single HasSubfoldersResponse.
 */
using System.Collections.Generic;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
  /// <summary>
  /// Handler of the "contents of current dir" request.
  /// </summary>
  internal sealed class HasSubfoldersHandler : BasicChildrenRequestHandler
  {
    public HasSubfoldersHandler(PipeHeaders headers, IUserQueriesFacade queriesFacade, 
      IRequestStream requestData, ILoggedUserContext loggedUserContext)
      : base(headers, queriesFacade, requestData, loggedUserContext)
    {}

    public override BasicResponse[] Handle()
    {
      return CatchElementNotFoundException(() => {
                       InternalPath currentDir = RequestData.ReadFullInternalIdPath();
                       // Unlike GetSubfoldersHandler, this request carries no reference base. Only
                       // the id path is read, and a temporary reference from
                       // ObtainTemporaryReference is used instead.
                       ICollection<PidlData> children = GetSubdirectories(currentDir, FileSystemHandleReference.ObtainTemporaryReference());
                       // An empty list gives false, and one or more folders give true.
                       return WrapSingleResponse(new HasSubfoldersResponse(children.Count > 0));
                     });
    }
  }
}
