/*
 * Answers whether an element can be restored by implementing the descriptor hook of
 * BasicElementDescriptorRequestHandler.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers {
  /// <summary>
  /// Handler of the "for each files: is it restorable?" request.
  /// </summary>
  internal sealed class IsRestorableRequestHandler : BasicElementDescriptorRequestHandler {
    public IsRestorableRequestHandler(PipeHeaders headers, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, ILoggedUserContext loggedUserContext)
      : base(headers, userQueriesFacade, requestData, loggedUserContext) {
    }

    /// <summary>
    /// The reply carries the descriptor's IsRestorable flag unchanged. This method reads nothing
    /// from the request stream itself.
    /// </summary>
    protected override BasicResponse RawHandle(IExtendedElementDescriptor elementDescriptor) {
      return new IsRestorableResponse(elementDescriptor.IsRestorable);
    }
  }
}
