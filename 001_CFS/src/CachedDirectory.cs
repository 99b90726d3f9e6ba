/*
 * Represents a cached remote folder that loads its children from the data provider and keeps them
 * in step with the remote listing. The first InitializeChildren call pages through the children
 * and then requests the full listing. Later calls fetch only children modified after the newest
 * modification date seen so far. Under the structure lock it prunes children whose ids the
 * provider no longer reports, merges the fetched entries, and stores the loaded flag, remote data
 * and that date under the state lock. FindChild looks up a single child remotely and attaches a
 * new node for it.
 */
using System;
using System.Collections.Generic;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Exceptions.RemoteFileSystemExceptions;
using CFS.Nodes;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

sealed class CachedDirectory : CachedDirectoryNode
{
    /// <summary>
    /// While false, InitializeChildren takes the paged and full listing branch; once true, it takes
    /// the incremental branch keyed on myLastListedFileModificationDate.
    /// </summary>
    private bool myRequestFullList;
    private bool myIsSharedWithMeShare;
    private readonly bool myIsVisible;
    /// <summary>
    /// Newest LastModificationDate among listed children. It starts at MinValue so that any real
    /// date beats it, and it is the cutoff passed to GetRecentlyModifiedDirectoryChildren.
    /// </summary>
    private DateTime myLastListedFileModificationDate = DateTime.MinValue;

    #region Constructors

    public CachedDirectory(IRemoteDataProvider provider, FileSystemContext workingSubsystem, CachedDirectoryNode parentDirectory, IRemoteFileData fileData, bool mainIsSharedWithMeShare, bool isVisible = true)
        : base(provider, workingSubsystem, parentDirectory, fileData)
    {
        myIsSharedWithMeShare = mainIsSharedWithMeShare;
        myIsVisible = isVisible;
        // Only folder data can back this node; file data is rejected after the base constructor
        // has already run.
        if (!fileData.IsFolder)
        {
            throw new ArgumentException(StringDecoder.DecodeString(1567221924));
        }
    }

    #endregion

    #region IDirectory Members

    public override bool IsSharedWithMeElement
    {
        get
        {
            return myIsSharedWithMeShare;
        }
    }

    public override bool IsVisible
    {
        get
        {
            return myIsVisible;
        }
    }

    #endregion

    public override CachingStatus GetCachingStatus()
    {
        lock (stateLock)
        {
            return cachingStatus;
        }
    }

    public override void SetCachingStatus(CachingStatus value)
    {
        lock (stateLock)
        {
            cachingStatus = value;
            // Marking the node NotObsolete clears the incremental flag, so the next
            // InitializeChildren goes back through the full listing.
            if (cachingStatus == CachingStatus.NotObsolete)
            {
                myRequestFullList = false;
            }
        }
    }

    /// <summary>
    /// Folds the collection into the stored maximum, so the result never moves backwards: a stored
    /// 10:00 with children at 09:00 and 11:00 gives 11:00. An empty collection returns the stored
    /// date.
    /// </summary>
    private DateTime GetMaximumLastModificationDate(ICollection<IRemoteFileData> fileInfos)
    {
        DateTime retValue = myLastListedFileModificationDate;
        foreach (IRemoteFileData fileInfo in fileInfos)
        {
            if (fileInfo.LastModificationDate > retValue)
            {
                retValue = fileInfo.LastModificationDate;
            }
        }
        return retValue;
    }

    /// <summary>
    /// Drops cached subdirectories and files whose database ids are missing from the provider's
    /// current child id list, and reports whether anything was removed. Candidates are gathered
    /// first and removed in a second pass, so the child collections are not changed while they are
    /// being enumerated.
    /// </summary>
    private bool RemoveUnsynchronized()
    {
        bool retValue = false;

        ICollection<long> ids = GetDataProvider().GetDirectoryChildIds(DatabaseId.Value);
        ICollection<IDirectory> directoriesToRemove = new List<IDirectory>();
        foreach (IDirectory directory in GetSubdirectories())
        {
            if (!ids.Contains(((IFileSystemElement)directory).DatabaseId.Value))
            {
                directoriesToRemove.Add(directory);
                retValue = true;
            }
        }
        foreach (IDirectory directory in directoriesToRemove)
        {
            RemoveSubdirectory(directory);
        }

        ICollection<IFile> filesToRemove = new List<IFile>();
        foreach (IFile file in GetFiles())
        {
            if (!ids.Contains(((IFileSystemElement)file).DatabaseId.Value))
            {
                filesToRemove.Add(file);
                retValue = true;
            }
        }
        foreach (IFile file in filesToRemove)
        {
            RemoveFile(file);
        }
        return retValue;
    }

    /// <summary>
    /// Returns true when the refresh pruned or merged children or changed the loaded flag.
    /// </summary>
    protected override bool InitializeChildren()
    {
        bool retValue = false;

        DirectoryData contents;
        if (!myRequestFullList)
        {
            contents = new DirectoryData
            {
                Files = new List<IRemoteFileData>()
            };
            long? continuationFromId = null;
            bool isLastPart = false;
            while (!isLastPart)
            {
                // Checked before each page, so a node marked Obsolete during the load aborts with
                // CacheLoadException instead of fetching more parts.
                if (GetCachingStatus() == CachingStatus.Obsolete)
                {
                    throw new CacheLoadException();
                }
                long? continuationFromIdEx = continuationFromId;
                PartialDirectoryData partialDirectoryData = GetDataProvider().GetDirectoryChildren(DatabaseId.Value, continuationFromIdEx);
                isLastPart = partialDirectoryData.LastPart;
                foreach (var file in partialDirectoryData.Files)
                {
                    contents.Files.Add(file);
                    // The last id of each page becomes the continuation point for the next
                    // request; a page with no files leaves it unchanged.
                    continuationFromId = file.Id;
                }
                contents.DirectorySynchronized = partialDirectoryData.DirectorySynchronized;
            }
            long? databaseId = DatabaseId;
            contents = GetDataProvider().GetDirectoryChildren(databaseId.Value);
            // Later calls use the incremental branch until SetCachingStatus(NotObsolete) clears
            // this flag.
            myRequestFullList = true;
        }
        else
        {
            long? databaseId = DatabaseId;
            contents = GetDataProvider().GetRecentlyModifiedDirectoryChildren(databaseId.Value, myLastListedFileModificationDate);
        }

        lock (structureLock)
        {
            // Fresh folder data is read inside the structure lock, so the removal date check and
            // SetRemoteData below use the same snapshot.
            IRemoteFileData directoryData = GetDataProvider().GetFile(DatabaseId.Value);
            // Pruning runs only when the remote folder reports a child removal at or after the
            // locally recorded one, or when no local removal date exists yet.
            if (directoryData.LastChildRemovalDate != null && (LastChildRemovalDate == null ||
                directoryData.LastChildRemovalDate >= LastChildRemovalDate))
            {
                if (RemoveUnsynchronized())
                {
                    retValue = true;
                }
            }
            if (contents.Files.Count > 0 && UpdateChildren(contents.Files))
            {
                retValue = true;
            }
            // A change of the synchronized flag alone counts as a change, even when no children
            // moved.
            if (IsLoaded() != contents.DirectorySynchronized)
            {
                SetLoaded(contents.DirectorySynchronized);
                retValue = true;
            }
            lock (stateLock)
            {
                SetRemoteData(directoryData);
                SetLoaded(contents.DirectorySynchronized);
                // The cutoff advances only when entries arrived; otherwise the previous date stays
                // as the next incremental cutoff.
                if (contents.Files.Count > 0)
                {
                    myLastListedFileModificationDate = GetMaximumLastModificationDate(contents.Files);
                }
            }
        }
        return retValue;
    }

    public override void Accept(IFileSystemElementVisitor visitor)
    {
        visitor.Visit((IDirectory)this);
    }


    /// <summary>
    /// Builds a directory or file node according to IsFolder and attaches it to this node; a new
    /// directory inherits this node's shared-with-me flag. Both caught exception types are rethrown
    /// as FileSystemElementNotFoundException carrying the visual path of the requested child.
    /// </summary>
    public override CachedElement FindChild(string fileName)
    {
        try
        {
            IRemoteFileData childData = GetDataProvider().GetChild(DatabaseId.Value, fileName, true);
            CachedElement result;
            if (childData.IsFolder)
            {
                result = new CachedDirectory(GetDataProvider(), context, this, childData, myIsSharedWithMeShare);
                AddSubdirectory(result as IDirectory);
            }
            else
            {
                result = new CachedFile(context, this, childData);
                AddFile(result as IFile);
            }
            return result;
        }
        catch (RemoteFileSystemException e)
        {
            throw new FileSystemElementNotFoundException(GetVisualRemotePath().Combine(fileName), e);
        }
        catch (IBardCore.Communication.WebServices.WebServiceFileNotFoundException e)
        {
            throw new FileSystemElementNotFoundException(GetVisualRemotePath().Combine(fileName), e);
        }
    }
}
