/*
 * Lists the subdirectories or files of an internal folder for the shell and turns them into reply
 * messages; the file also holds ShellBrowsingStateChanged, which receives browsing-state signals
 * from the shell. GetSubdirectories and GetFiles each register a listing process, then call
 * GetSubElements. GetSubElements opens a named handle, starts a highest-priority refresh and waits
 * until the refresh finishes or the listing process is terminated. Only a finished refresh yields
 * items, and GetResponsesList then puts a count message in front of them.
 */
using System.Collections.Generic;
using System.Threading;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.HighLevelLogic;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal abstract class BasicChildrenRequestHandler : QueryHandler
    {
        protected BasicChildrenRequestHandler(PipeHeaders headers, IUserQueriesFacade userQueriesManager, IRequestStream requestData, ILoggedUserContext loggedUserContext)
            : base(headers, userQueriesManager, requestData, loggedUserContext)
        {
        }

        /// <summary>
        /// Turns one child element into the PidlData sent to the shell.
        /// </summary>
        private delegate PidlData PidlDataBuilder<T>(T element);
        /// <summary>
        /// Selects which children of the refreshed directory are listed, such as its subdirectories
        /// or its files.
        /// </summary>
        private delegate IEnumerable<T> SubElementsRetriever<T>(IDirectory parentDirectory);
        private ICollection<PidlData> GetSubElements<T>(InternalPath parent, FileSystemHandleReference referenceBase, SubElementsRetriever<T> subElementsRetriever, PidlDataBuilder<T> pidlDataBuilder, WaitHandle userTerminatedEvent)
        {
            // The named handle is not disposed here; it stays tied to referenceBase, and
            // ShellBrowsingStateChanged closes it through CloseNamedHandle.
            IFileSystemHandle handle = UserQueriesFacade.ObtainNamedHandle(referenceBase, parent);
            // The array size and slot positions come from WaitHandlesIdx, so the index WaitAny
            // returns maps straight back to the event that fired.
            WaitHandle[] waitHandles = new WaitHandle[(int)WaitHandlesIdx.WaitHandlesAmount];
            waitHandles[(int)WaitHandlesIdx.ListingTerminatedIdx] = userTerminatedEvent;
            waitHandles[(int)WaitHandlesIdx.RefreshDoneIdx] = handle.RefreshAsync(RefreshPriority.Highest);

            List<PidlData> pidlList = new List<PidlData>();

            // Blocks with no timeout. If both handles are already set, WaitAny returns the lowest
            // index, so termination wins over a completed refresh.
            int waitedHandle = WaitHandle.WaitAny(waitHandles);
            // Any index other than the refresh slot means the listing was terminated. In that case
            // the empty list is returned, so the shell sees zero items rather than an error.
            if (waitedHandle == (int)WaitHandlesIdx.RefreshDoneIdx)
            {
                IDirectory directory = handle.GetContents();
                foreach (var subelement in subElementsRetriever(directory))
                    pidlList.Add(pidlDataBuilder(subelement));
                return pidlList;
            }
            else
                return pidlList;
        }

        protected ICollection<PidlData> GetSubdirectories(InternalPath parentPath, FileSystemHandleReference referenceBase)
        {
            WaitHandle userTerminatedEvent = UserQueriesFacade.CreateListingProcess(referenceBase, ShellListingProcessType.Directories);
            try
            {
                // Each child's descriptor is looked up by its full path, which is parentPath
                // extended by the child's InternalId.
                PidlDataBuilder<IDirectory> converter =
                    dir => new PidlData(
                        dir,
                        UserQueriesFacade.GetElementDescriptor(new InternalPath(parentPath, dir.InternalId))
                    );

                return
                    GetSubElements<IDirectory>(
                        parentPath, 
                        referenceBase,
                        parentDir => parentDir.Subdirectories,
                        converter, userTerminatedEvent
                    );
            }
            catch (FileSystemElementNotFoundException e)
            {
                // For directory listings, a missing element is reported as a missing parent, which
                // CatchElementNotFoundException maps to SpecifiedDirectoryNotExists instead of
                // FileNotExists.
                throw new ParentNotFoundException(parentPath.Last, e);
            }
        }

        /// <summary>
        /// Unlike GetSubdirectories, this method does not translate exceptions, so a missing
        /// element leaves as FileSystemElementNotFoundException.
        /// </summary>
        protected ICollection<PidlData> GetFiles(InternalPath parentPath, FileSystemHandleReference referenceBase)
        {
            WaitHandle userTerminatedEvent = UserQueriesFacade.CreateListingProcess(referenceBase, ShellListingProcessType.Files);
            return
                GetSubElements<IFile>(
                    parentPath,
                    referenceBase,
                    parentHandle => parentHandle.Files,
                    file => new PidlData(file, UserQueriesFacade.GetElementDescriptor(new InternalPath(parentPath, file.InternalId))),
                    userTerminatedEvent
                );
        }

        protected BasicResponse[] GetResponsesList(ICollection<PidlData> items)
        {
            int itemsCount = items.Count;
            
            // Slot 0 holds the count. For example, 3 items give an array of 4: the count message
            // first, then three GetItemResponse messages built with 6.
            BasicResponse[] itemsList = new BasicResponse[itemsCount + 1];
            itemsList[0] = new ItemsCountResponse(itemsCount);

            int i = 1;
            foreach (PidlData item in items)
            {
                itemsList[i] = new GetItemResponse(6, item);
                i++;
            }

            return itemsList;
        }

        /// <summary>
        /// Positions of the handles in the wait array. WaitHandlesAmount equals the number of slots
        /// (2) and must stay the last member.
        /// </summary>
        private enum WaitHandlesIdx: int
        {
            ListingTerminatedIdx = 0, 
            RefreshDoneIdx, 

            WaitHandlesAmount
        }
    }

    /// <summary>
    /// Signals shell browsing state changes.
    /// </summary>
    internal sealed class ShellBrowsingStateChanged : QueryHandler
    {
        public ShellBrowsingStateChanged(PipeHeaders headers, IUserQueriesFacade userQueriesFacade, IRequestStream requestData, ILoggedUserContext loggedUserContext)
            : base(headers, userQueriesFacade, requestData, loggedUserContext)
        {
        }

        /// <summary>
        /// Reads a handle reference and a state code. ListingTerminated leaves the named handle
        /// open, while PathVisualised and any unrecognized code close it. Returns null instead of
        /// responses.
        /// </summary>
        public override BasicResponse[] Handle()
        {
            FileSystemHandleReference referenceBase = RequestData.ReadReferenceBase();
            BrowsingStateChanges stateChange = (BrowsingStateChanges)RequestData.ReadInt32();

            switch (stateChange)
            {
                case BrowsingStateChanges.ListingTerminated:
                    break;
                case BrowsingStateChanges.PathVisualised:
                default:
                    UserQueriesFacade.CloseNamedHandle(referenceBase);
                    break;
            }
            return null;
        }
    }
}
