/*
 * Answers a shell query with whether versioning is available. The base class still supplies an
 * element descriptor for the item, but the answer ignores it and comes from the facade's
 * IsVersioningAvailable property.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class IsVersioningAvailableRequestHandler : BasicElementDescriptorRequestHandler
    {
        public IsVersioningAvailableRequestHandler(PipeHeaders headers, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, userQueriesFacade, requestData, loggedUserContext)
        {
        }

        protected override BasicResponse RawHandle(IExtendedElementDescriptor elementDescriptor)
        {
            return new IsVersioningAvailableResponse(UserQueriesFacade.IsVersioningAvailable);
        }
    }
}
