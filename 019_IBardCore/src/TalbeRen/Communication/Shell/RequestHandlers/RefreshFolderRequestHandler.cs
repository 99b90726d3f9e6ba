/*
 * Asks the cache to refresh a folder's contents at low priority on a shell request. A handle is
 * obtained for the folder's id path through a temporary reference. A
 * CannotRetrieveFolderDataException from the refresh is logged and swallowed, while other
 * exceptions propagate. No response is returned either way.
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions;
using JalraNia.HighLevelLogic;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class RefreshFolderRequestHandler : QueryHandler
    {
        public RefreshFolderRequestHandler(PipeHeaders headers, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, userQueriesFacade, requestData, loggedUserContext)
        {
        }

        public override BasicResponse[] Handle()
        {
            InternalPath idPath = RequestData.ReadFullInternalIdPath();
            // The reference comes from ObtainTemporaryReference, so this request carries only the
            // id path and no reference, unlike ObtainNamedReference's.
            var handle = UserQueriesFacade.ObtainNamedHandle(FileSystemHandleReference.ObtainTemporaryReference(), idPath);
            try
            {
                handle.Refresh(RefreshPriority.Low);
            }
            catch (CannotRetrieveFolderDataException exc)
            {
                Logger.WriteException(_loggedUserContext, exc);
            }
            return null;
        }
    }
}
