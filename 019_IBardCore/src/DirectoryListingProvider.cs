/*
 * Lists the visible subdirectories or files of a directory as PidlData and packs them into a
 * response array for derived queries. ListDirectory and ListFiles each register a listing process
 * to get a cancellation handle. They then pass a child selector and a converter to GetAndConvert,
 * which starts a lowest-priority refresh and waits for either that refresh or cancellation.
 * BuildResponseItems turns the collected elements into a header followed by one item per element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using IBardCore.Communication.Shell;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Exceptions;

using JalraNia.HighLevelLogic;

internal abstract class DirectoryListingProvider : UserQueryBase
{

    /// <summary>
    /// Blocks until cancellation or the refresh finishes; only a finished refresh yields children,
    /// so a cancelled listing returns an empty list rather than throwing.
    /// </summary>
    private ICollection<PidlData> GetAndConvert<T>(InternalPath aPath, FileSystemHandleReference aReference, ChildSelector<T> aGetChildrenFunction, PidlConverter<T> aConvertFunction, WaitHandle aJobCancelWaitHandle)
    {
        IFileSystemHandle lDirectoryGuard = GetUserQueries().ObtainNamedHandle(aReference, aPath);

        WaitHandle[] lWaitHandles = new WaitHandle[2];
        lWaitHandles[0] = aJobCancelWaitHandle;
        lWaitHandles[1] = lDirectoryGuard.RefreshAsync(RefreshPriority.Lowest);

        var result = new List<PidlData>();

        // WaitAny returns the index of the first signalled handle; if both are set it returns the
        // lower index, so cancellation wins.
        int lWaitHandleResult = WaitHandle.WaitAny(lWaitHandles);

        if (lWaitHandleResult == 1)
        {
            IDirectory lRequestedDirectory = lDirectoryGuard.GetContents();
            foreach (var lElement in aGetChildrenFunction(lRequestedDirectory))
            {
                result.Add(aConvertFunction(lElement));
            }

            return result;
        }
        else
        {
            return result;
        }
    }

    protected ICollection<PidlData> ListDirectory(InternalPath aRequestedDirectoryPath, FileSystemHandleReference aReference)
    {
        WaitHandle lJobCancelledOrServerShutdownWaitHandle =
            GetUserQueries().CreateListingProcess(aReference, ShellListingProcessType.ListDirectories);

        try
        {
            // Each child's descriptor is looked up by its path under the requested directory,
            // built from that directory and the child's internal id.
            return
                GetAndConvert(aRequestedDirectoryPath,
                              aReference,
                              (IDirectory aParent) => aParent.Subdirectories.Where((x) => x.IsVisible),
                              (aDirectory) =>
                              new PidlData(aDirectory,
                                           GetUserQueries().GetElementDescriptor(
                                               new InternalPath(aRequestedDirectoryPath,
                                                                aDirectory.InternalId))),
                              lJobCancelledOrServerShutdownWaitHandle);
        }
        catch (FileSystemElementNotFoundException lEx)
        {
            // Only the directory listing maps a missing element to ParentNotFoundException, which
            // carries the last segment of the requested path.
            throw new ParentNotFoundException(aRequestedDirectoryPath.Last, lEx);
        }
    }

    protected ICollection<PidlData> ListFiles(InternalPath aRequestedDirectoryPath, FileSystemHandleReference aReference)
    {
        WaitHandle lJobCancelledOrServerShutdownWaitHandle =
            GetUserQueries().CreateListingProcess(aReference, ShellListingProcessType.ListFiles);

        return GetAndConvert(
            aRequestedDirectoryPath,
            aReference,
            (IDirectory aParent) => aParent.Files.Where((aFile) => aFile.IsVisible),
            (aFile) =>
            new PidlData(aFile,
                         GetUserQueries().GetElementDescriptor(new InternalPath(aRequestedDirectoryPath, aFile.InternalId))),
            lJobCancelledOrServerShutdownWaitHandle);
    }

    protected PidlStreamHolder[] BuildResponseItems(ICollection<PidlData> aElements)
    {
        var lElementsCollectionSize = aElements.Count;
        // Slot zero holds the header, so three elements give an array of four.
        PidlStreamHolder[] lElementsArray = new PidlStreamHolder[1 + lElementsCollectionSize];

        lElementsArray[0] = new ResponseHeader(lElementsCollectionSize);

        int lTransmissionIndex = 1;
        foreach (var lElement in aElements)
        {
            lElementsArray[lTransmissionIndex] = new FolderItem(6, lElement);
            lTransmissionIndex++;
        }

        return lElementsArray;
    }

    private delegate PidlData PidlConverter<T>(T aElement);

    private delegate IEnumerable<T> ChildSelector<T>(IDirectory aParent);
}
