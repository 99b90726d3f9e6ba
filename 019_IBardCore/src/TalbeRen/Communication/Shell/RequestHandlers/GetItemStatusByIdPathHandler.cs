/*
 * Answers a shell query for an item's remote synchronization status, finding the item by its full
 * internal id path. Handle runs RawHandle through the base class's CatchElementNotFoundException.
 * The single status is wrapped into a one-element response array.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class GetItemStatusByIdPathHandler : QueryHandler
    {
        private ProfileConfiguration _profileConfiguration;

        public GetItemStatusByIdPathHandler(PipeHeaders headers, IUserQueriesFacade queriesFacade, IRequestStream requestData, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, queriesFacade, requestData, loggedUserContext)
        {
        }

        private BasicResponse[] RawHandle()
        {
            InternalPath idPath = RequestData.ReadFullInternalIdPath();
            // Asks for the remote status, where the local-path handler asks for local status.
            IExtendedFileStatus remoteStatus = UserQueriesFacade.GetItemRemoteStatus(idPath);
            return WrapSingleResponse(new GetItemStatusResponse(remoteStatus));
        }

        public override BasicResponse[] Handle()
        {
            return CatchElementNotFoundException(RawHandle);
        }
    }
}
