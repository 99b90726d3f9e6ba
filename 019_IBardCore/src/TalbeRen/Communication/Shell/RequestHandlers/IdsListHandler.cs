/*
 * Base for action handlers whose request carries a folder and a list of its children's ids.
 * ReadIdPathsGroup decodes that group. The wire layout is the container's full internal id path,
 * then a 32-bit unsigned count, then that many shell file ids.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.HighLevelLogic;
using System.Collections.Generic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal abstract class IdsListHandler : ActionsHandler
    {
        public IdsListHandler(PipeHeaders headers, IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade,
            IRequestStream requestData, IGuiDispatcher guiProvider, global::Utils.ILoggedUserContext loggedUserContext) :
            base(headers, userActionsFacade, userQueriesFacade, requestData, guiProvider, loggedUserContext)
        {
        }

        protected FolderChildrenIdsGroup ReadIdPathsGroup()
        {
            InternalPath containerPath = RequestData.ReadFullInternalIdPath();
            uint numberOfItems = RequestData.ReadUint32();
            // The checked cast makes a count above int.MaxValue throw OverflowException before
            // anything is allocated, instead of wrapping to a negative capacity.
            List<ulong> childrenIds = new List<ulong>(checked((int)numberOfItems));
            // Reads exactly numberOfItems ids; a count of zero gives an empty list and leaves the
            // stream just past the count.
            for (int j = 0; j < numberOfItems; ++j)
            {
                childrenIds.Add(RequestData.ReadShellFileId());
            }
            return new FolderChildrenIdsGroup(containerPath, childrenIds);
        }
    }
}
