/*
 * Converts a remote path string from the shell into the internal path of the same element.
 * RawHandle reads the string, looks up a file-system handle and replies with an
 * InternalIdPathResponse. Handle routes it through CatchElementNotFoundException, so lookup
 * failures become error replies.
 */
using RalvoRix;
using RalvoRix.Paths;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.HighLevelLogic;
using Language;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class GetInternalIdPath : QueryHandler
    {
        public GetInternalIdPath(PipeHeaders headers, IUserQueriesFacade queriesFacade, IRequestStream requestData, ILoggedUserContext loggedUserContext)
            :base(headers, queriesFacade, requestData, loggedUserContext)
        { }

        private BasicResponse[] RawHandle()
        {
            string remotePath = RequestData.ReadString();
            using( IFileSystemHandle result = UserQueriesFacade.GetFileSystemHandle(IBardVisualRemotePath.Wrap(remotePath)))
            { 
                // A null handle means there is no element at that path. It is reported as
                // SpecifiedDirectoryNotExists without throwing, and the using block accepts null.
                if (result == null)
				    return WrapSingleResponse(new ExceptionResponse(RequestErrorCodes.SpecifiedDirectoryNotExists));

                // The path is read inside the using block, before the handle is disposed.
                InternalPath resultPath = result.GetInternalPath();

                return new BasicResponse[] {
				    new InternalIdPathResponse(resultPath)
			    };
            }
        }

        public override BasicResponse[] Handle()
        {
            return CatchElementNotFoundException(RawHandle);
        }
    }
}
