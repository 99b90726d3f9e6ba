/*
 * A directory node backed by a real server folder. Its first refresh lists all children, and later
 * refreshes ask only for children modified after the newest modification date seen so far, kept in
 * _lastModificationDate. Deletions are found separately, by comparing child ids with the server's
 * id list when the folder's LastChildRemovalDate calls for it. Setting the status to NotObsolete
 * resets _refreshedOnce, so after ForgetChildrenIfStillObsolete the next refresh lists everything
 * again.
 */
using System;
using System.Collections.Generic;
using CFS.Exceptions;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Exceptions.RemoteFileSystemExceptions;

namespace CFS.Nodes
{
    class IBardDirectory: Directory
    {
        /// <summary>
        /// Watermark for incremental refreshes; it starts at MinValue and never moves back.
        /// </summary>
        private DateTime _lastModificationDate = DateTime.MinValue;

        private bool _refreshedOnce;

        private bool _isSharedWithMeElement;

        public IBardDirectory(IRemoteDataProvider dataProvider,
                              Cache cache,
                              Directory parent,
                              IRemoteFileData directoryInfo,
                              bool isSharedWithMeElement)
            : base(dataProvider, cache, parent, directoryInfo)
        {
            _isSharedWithMeElement = isSharedWithMeElement;

            if (directoryInfo.IsFolder == false)
            {
                throw new ArgumentException("databaseFileInfo");
            }
        }

        public override bool IsSharedWithMeElement
        {
            get { return _isSharedWithMeElement; }
        }

        #region Private methods

        /// <summary>
        /// Returns the later of the current watermark and the children's dates. Example: watermark
        /// T with children at T-1 and T+5 gives T+5; children all older than T leave it at T.
        /// </summary>
        private DateTime GetLatestModificationDate(ICollection<IRemoteFileData> files)
        {
            DateTime latestModificationDate = _lastModificationDate;

            foreach (var child in files)
            {
                if (child.LastModificationDate > latestModificationDate)
                {
                    latestModificationDate = child.LastModificationDate;
                }
            }

            return latestModificationDate;
        }

        private bool RemoveDeleted()
        {
            bool somethingChanged = false;
            // A single server call returns all current child ids. Each local child's
            // DatabaseId.Value is checked against it, which throws if a child has no database id.
            ICollection<long> idsOnServer = DataProvider.GetDirectoryChildIds(this.DatabaseId.Value);

            // Removals are collected first and applied after the loop, because removing from a
            // List during foreach throws.
            ICollection<IDirectory> removedDirectories = new List<IDirectory>();
            foreach (var directory in InternalSubdirectories)
            {
                if (!idsOnServer.Contains(directory.DatabaseId.Value))
                {
                    removedDirectories.Add(directory);
                    somethingChanged = true;
                }
            }

            foreach (var removedDirectory in removedDirectories)
            {
                RemoveDirectoryInternal(removedDirectory);
            }

            ICollection<IFile> removedFiles = new List<IFile>();
            foreach (var file in InternalFiles)
            {
                if (!idsOnServer.Contains(file.DatabaseId.Value))
                {
                    removedFiles.Add(file);
                    somethingChanged = true;
                }
            }

            foreach (var removedFile in removedFiles)
            {
                RemoveFileInternal(removedFile);
            }

            return somethingChanged;
        }

        #endregion

        protected override bool UpdateContents()
        {
            bool somethingChanged = false;
            var dirData = new DirectoryData { Files = new List<IRemoteFileData>() };

            if (_refreshedOnce == false)
            {
                long? lastModificationDateFromPrevious = null;
                bool lastPart = false;

                // Fetches children page by page, passing the Id of the last received child as the
                // next cursor, until the server reports LastPart. Before each page, an Obsolete
                // status aborts the refresh with RefreshAbortedException.
                while (lastPart == false)
                {
                    if (StatusInCache == CachingStatus.Obsolete)
                    {
                        throw new RefreshAbortedException();
                    }

                    var partialData = DataProvider.GetDirectoryChildren(this.DatabaseId.Value, lastModificationDateFromPrevious);
                    lastPart = partialData.LastPart;

                    foreach (var child in partialData.Files)
                    {
                        dirData.Files.Add(child);
                        lastModificationDateFromPrevious = child.Id;
                    }

                    dirData.DirectorySynchronized = partialData.DirectorySynchronized;
                }

                // This single full listing replaces dirData, including what the loop gathered, so
                // it is what the merge below uses.
                dirData = DataProvider.GetDirectoryChildren(this.DatabaseId.Value);
                _refreshedOnce = true;
            }
            else
            {
                // Later refreshes fetch only the children modified since the watermark.
                dirData = DataProvider.GetRecentlyModifiedDirectoryChildren(this.DatabaseId.Value, _lastModificationDate);
            }

            lock (_snapshotLock)
            {
                var dirInfo = DataProvider.GetFile(this.DatabaseId.Value);
                // Runs when the server reports a removal date that is at least the locally known
                // one. Because of >=, an unchanged date still triggers RemoveDeleted.
                if (dirInfo.LastChildRemovalDate != null &&
                    (LastChildRemovalDate == null || dirInfo.LastChildRemovalDate >= LastChildRemovalDate))
                {
                    if (RemoveDeleted())
                    {
                        somethingChanged = true;
                    }
                }

                if (dirData.Files.Count > 0 && MergeIBardFilesAndDirectories(dirData.Files))
                {
                    somethingChanged = true;
                }

                if (DirectorySynchronized != dirData.DirectorySynchronized)
                {
                    DirectorySynchronized = dirData.DirectorySynchronized;
                    somethingChanged = true;
                }

                lock(_shallowSnapshotLock) //don't interleave directory updates while file is in half-updated state
                {
                    FileInfo = dirInfo;
                    DirectorySynchronized = dirData.DirectorySynchronized;

                    // The watermark moves only when children were returned.
                    if (dirData.Files.Count > 0)
                    {
                        _lastModificationDate = GetLatestModificationDate(dirData.Files);
                    }
                }

                return somethingChanged;
            }
        }

        public override void Accept(IFileSystemElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override FileSystemElement CreateJointChild(string name)
        {
            IRemoteFileData remoteInfo;

            FileSystemElement fse;
            try
            {
                // A RemoteFileSystemException becomes FileSystemElementNotFoundException carrying
                // the child's full path; the new node inherits this directory's shared flag.
                remoteInfo = DataProvider.GetChild(this.DatabaseId.Value, name);

                if (remoteInfo.IsFolder)
                {
                    fse = new IBardDirectory(DataProvider, _cache, this, remoteInfo, _isSharedWithMeElement);
                    AddDirectoryInternal(fse as IDirectory);
                }
                else
                {
                    fse = new IBardFile(_cache, this, remoteInfo);
                    AddFileInternal(fse as IFile);
                }
            }
            catch (RemoteFileSystemException e)
            {
                throw new FileSystemElementNotFoundException(BuildPath().Combine(name), e);
            }

            return fse;
        }

        public override CachingStatus StatusInCache
        {
            get
            {
                lock (_shallowSnapshotLock)
                {
                    return _cachingStatus;
                }
            }
            set
            {
                lock (_shallowSnapshotLock)
                {
                    _cachingStatus = value;

                    // Resetting to NotObsolete clears _refreshedOnce, so the next UpdateContents
                    // repeats the full paged listing.
                    if (_cachingStatus == CachingStatus.NotObsolete)
                    {
                        _refreshedOnce = false;
                    }
                }
            }
        }
    }
}
