/*
 * Asks the query facade to obtain a named handle for an item on the shell's behalf. The request
 * carries a reference base and then the item's full internal id path. The result of
 * ObtainNamedHandle is discarded, and no response is returned.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class ObtainNamedReference : QueryHandler
    {
        public ObtainNamedReference(PipeHeaders headers, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, userQueriesFacade, requestData, loggedUserContext)
        {
        }

        public override BasicResponse[] Handle()
        {
            FileSystemHandleReference reference = RequestData.ReadReferenceBase();
            InternalPath idPath = RequestData.ReadFullInternalIdPath();
            UserQueriesFacade.ObtainNamedHandle(reference, idPath);
            return null;
        }
    }
}
