/*
 * Answers a root request without reading anything from the request stream. It returns one
 * GetItemResponse, with message id 101, holding a fixed folder entry.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers {
  /// <summary>
  /// Handler of the "return root folder" request.
  /// </summary>
  internal sealed class GetRootHandler : BasicRequestHandler {
    public GetRootHandler(PipeHeaders headers, IRequestStream requestData, ILoggedUserContext loggedUserContext)
      : base(headers, requestData, loggedUserContext) {

    }

    private BasicResponse[] RawHandle() {
      var listToReturn = new BasicResponse[1];
      // The id 1, set special flag, empty name and Folder type are constants, so every call
      // describes the same root.
      var rootData = new PidlData(1UL, true, "", ItemType.Folder);
      listToReturn[0] = new GetItemResponse(101, rootData);
      return listToReturn;
    }

    public override BasicResponse[] Handle() {
      return  CatchElementNotFoundException(RawHandle);
    }
  }
}
