/*
 * Answers a subfolder-listing request. It reads the folder's id path and a reference base, asks
 * GetSubdirectories for the child folders, and turns each into a response through
 * GetResponsesList.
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
  internal sealed class GetSubfoldersHandler : BasicChildrenRequestHandler
  {
    public GetSubfoldersHandler(PipeHeaders headers, IUserQueriesFacade queriesFacade, IRequestStream requestData, ILoggedUserContext loggedUserContext)
      : base(headers, queriesFacade, requestData, loggedUserContext)
    {}

    public override BasicResponse[] Handle()
    {
      return CatchElementNotFoundException(() => {
                       // The id path is read before the reference base because the client writes
                       // them in that order. Swapping the two reads would misparse both values.
                       InternalPath currentDir = RequestData.ReadFullInternalIdPath();
                       FileSystemHandleReference referenceBase = RequestData.ReadReferenceBase();
                       ICollection<PidlData> children = GetSubdirectories(currentDir, referenceBase);
                       return GetResponsesList(children);
                     });
    }
  }
}
