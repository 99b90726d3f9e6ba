/*
 * Answers whether an element is writable by implementing the descriptor hook of
 * BasicElementDescriptorRequestHandler.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
  /// <summary>
  /// Handler of the "is current dir writable?" request.
  /// </summary>
  internal sealed class IsWritableRequestHandler : BasicElementDescriptorRequestHandler
  {
    public IsWritableRequestHandler(PipeHeaders headers, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, ILoggedUserContext loggedUserContext)
      : base(headers, userQueriesFacade, requestData, loggedUserContext)
    {}

    protected override BasicResponse RawHandle(IExtendedElementDescriptor elementDescriptor)
    {
      // The reply carries the descriptor's IsWritable flag unchanged. This method reads nothing
      // from the request stream itself.
      return new IsWritableResponse(elementDescriptor.IsWritable);
    }
  }
}
