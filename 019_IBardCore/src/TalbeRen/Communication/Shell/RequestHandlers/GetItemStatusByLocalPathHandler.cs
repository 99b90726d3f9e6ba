/*
 * Answers a shell query for an item's status, given a local file-system path string. When the
 * profile's UseRichVisualStyles is off, no lookup happens and every item is reported as
 * Synchronized with the second flag false. As in the id-path variant, Handle runs RawHandle
 * through CatchElementNotFoundException.
 */
using System;
using RalvoRix.Paths;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia;
using JalraNia.Configuration;
using JalraNia.HighLevelLogic;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal sealed class GetItemStatusByLocalPathHandler : QueryHandler
    {
        private ProfileConfiguration _profileConfiguration;

        public GetItemStatusByLocalPathHandler(PipeHeaders headers, IUserQueriesFacade queriesFacade, IRequestStream requestData, ProfileConfiguration profileConfiguration, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, queriesFacade, requestData, loggedUserContext)
        {
            _profileConfiguration = profileConfiguration;
        }

        private BasicResponse[] RawHandle()
        {
            if (_profileConfiguration.UseRichVisualStyles)
            {
                // The path string is read only on this branch; the else branch leaves the request
                // body unread.
                String pathString = RequestData.ReadString();
                // The status comes from GetItemLocalStatus on the wrapped local path, whatever the
                // variable name says.
                IExtendedFileStatus remoteStatus = UserQueriesFacade.GetItemLocalStatus(IBardLocalPath.Wrap(pathString));
                return WrapSingleResponse(new GetItemStatusResponse(remoteStatus));
            }
            else
            {
                return WrapSingleResponse(new GetItemStatusResponse(new ExtendedFileStatus(FileSynchronizationStatus.Synchronized, false)));
            }
        }

        public override BasicResponse[] Handle()
        {
            return CatchElementNotFoundException(RawHandle);
        }
    }
}
