/*
 * Answers a directory-contents request inside CatchElementNotFoundException. It reads the
 * directory's id path and then a reference base from the request, fetches the directory's files
 * through GetFiles, and converts them into responses with GetResponsesList.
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
  /// Handler of the "Contents of dir" request.
  /// </summary>
  internal sealed class GetFilesHandler : BasicChildrenRequestHandler
  {
    internal GetFilesHandler(PipeHeaders headers, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, ILoggedUserContext loggedUserContext)
     : base(headers, userQueriesFacade, requestData, loggedUserContext)
    {}

    public override BasicResponse[] Handle()
    {
      return CatchElementNotFoundException(() =>
                                             {
                                               // These two reads must stay in this order to match
                                               // the wire layout. With BinaryRequestStream that
                                               // layout is a uint32 count plus that many 8-byte
                                               // ids, then two uint32 values for the reference
                                               // base.
                                               InternalPath currentDir = RequestData.ReadFullInternalIdPath();
                                               FileSystemHandleReference referenceBase =
                                                 RequestData.ReadReferenceBase();
                                               ICollection<PidlData> children = GetFiles(currentDir, referenceBase);
                                               return GetResponsesList(children);
                                             });
    }
  }
}
