/*
 * Base for virtual directories whose children are shared roots, fetched as one complete list by
 * GetSharedChildren. UpdateContents holds both locks while it fetches that list, drops local
 * children missing from it and merges the rest, so a snapshot cannot be taken in the middle of an
 * update.
 */
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication;
using JalraNia.Utils;

namespace CFS.Nodes.VirtualDirectories
{
    abstract class SharedFilesRootDirectory : VirtualDirectory
    {
        #region Abstract methods
        protected abstract ICollection<IRemoteFileData> GetSharedChildren();
        #endregion

        #region Constructors

        public SharedFilesRootDirectory(IRemoteDataProvider dataProvider,
                                  Cache cache,
                                  Directory parent,
                                  string userName)
            : base(dataProvider, cache, parent, userName)
        {
        }

        #endregion

        #region Private methods

        private bool RemoveDeleted(ICollection<IRemoteFileData> newChildren)
        {
            bool somethingChanged = false;

            ICollection<IDirectory> removedDirectories = new List<IDirectory>();

            foreach (var directory in InternalSubdirectories)
            {
                bool dirExists = false;
                foreach (var child in newChildren)
                {
                    // DatabaseId is nullable, so a local child without a database id never matches
                    // and is always removed. Each check scans all of newChildren, so the cost is
                    // local children times new children.
                    if (directory.DatabaseId == child.Id)
                    {
                        dirExists = true;
                        break;
                    }
                }

                if (!dirExists)
                {
                    removedDirectories.Add(directory);
                    somethingChanged = true;
                }
            }

            // Applied after the scan, because a List cannot change during foreach.
            foreach (var removedDirectory in removedDirectories)
            {
                RemoveDirectoryInternal(removedDirectory);
            }

            ICollection<IFile> removedFiles = new List<IFile>();

            foreach (var file in InternalFiles)
            {
                bool fileExists = false;
                foreach (var child in newChildren)
                {
                    if (file.DatabaseId == child.Id)
                    {
                        fileExists = true;
                        break;
                    }
                }

                if (!fileExists)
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

        #region Public methods

        protected override bool UpdateContents()
        {
            ICollection<IRemoteFileData> newChildren;
            bool haveChildrenBeenRemoved;
            bool hasAnythingChanged;

            lock (_snapshotLock)
            {
                lock (_shallowSnapshotLock)
                {
                    newChildren = GetSharedChildren();
                    haveChildrenBeenRemoved = RemoveDeleted(newChildren);
                    // The merge is the left operand so that it always runs; with the operands
                    // swapped, || would skip the merge whenever something had been removed.
                    hasAnythingChanged = MergeIBardFilesAndDirectories(newChildren) || haveChildrenBeenRemoved;
                }
            }

            return hasAnythingChanged;
        }
        #endregion
    }
}
