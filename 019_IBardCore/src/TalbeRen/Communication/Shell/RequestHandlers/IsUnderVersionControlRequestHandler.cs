/*
 * Answers a shell query with whether an item is under version control. The base class supplies the
 * element descriptor, and this override turns its IsVersioned flag into an
 * IsUnderVersionControlResponse.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class IsUnderVersionControlRequestHandler : BasicElementDescriptorRequestHandler
    {
        public IsUnderVersionControlRequestHandler(PipeHeaders headers, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, userQueriesFacade, requestData, loggedUserContext)
        {
        }

        protected override BasicResponse RawHandle(IExtendedElementDescriptor elementDescriptor)
        {
            return new IsUnderVersionControlResponse(elementDescriptor.IsVersioned);
        }
    }
}
