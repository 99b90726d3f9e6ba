/*
 * Answers a shell query with whether an item is marked damaged. The base class supplies the
 * element descriptor, and this override only turns its IsDamaged flag into an IsDamagedResponse.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class IsDamagedRequestHandler : BasicElementDescriptorRequestHandler
    {
        public IsDamagedRequestHandler(PipeHeaders headers, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, userQueriesFacade, requestData, loggedUserContext)
        {
        }

        protected override BasicResponse RawHandle(IExtendedElementDescriptor elementDescriptor)
        {
            return new IsDamagedResponse(elementDescriptor.IsDamaged);
        }
    }
}
