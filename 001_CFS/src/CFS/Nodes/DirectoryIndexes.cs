/*
 * Keeps dictionary indexes over one Directory's children, so children can be found by database id
 * or by internal id without scanning the lists. Directory calls AddFile/AddDirectory and the
 * matching Remove methods alongside each list change, and calls ClearIndexes when it drops all
 * children. Files and directories share one database-id dictionary, while internal ids are indexed
 * separately per kind.
 */
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace CFS.Nodes
{
    class DirectoryIndexes
    {
        private readonly Directory _underlyingDirectory;
        /// <summary>
        /// Elements whose DatabaseId is null are never entered here, so they can be found only by
        /// internal id.
        /// </summary>
        private Dictionary<long, IFileSystemElement> _databaseIdAccel = new Dictionary<long, IFileSystemElement>();
        private Dictionary<ulong, IFile> _internalIdFileAccel = new Dictionary<ulong, IFile>();
        private Dictionary<ulong, IDirectory> _internalIdDictionaryAccel = new Dictionary<ulong, IDirectory>();

        internal DirectoryIndexes(Directory directory)
        {
            _underlyingDirectory = directory;
        }
        
        internal void AddDirectory(IDirectory directory)
        {
            if (directory.DatabaseId != null)
            {
                // Dictionary.Add throws ArgumentException on a duplicate key, so the same database
                // id or internal id cannot be indexed twice.
                _databaseIdAccel.Add(directory.DatabaseId.Value, directory);
            }

            _internalIdDictionaryAccel.Add(directory.InternalId, directory);
        }

        internal void AddFile(IFile file)
        {
            if (file.DatabaseId != null)
            {
                _databaseIdAccel.Add(file.DatabaseId.Value, file);
            }

            _internalIdFileAccel.Add(file.InternalId, file);
        }

        internal IDirectory FindDirectoryByInternalId(ulong id)
        {
            IDirectory directory = null;

            if (_internalIdDictionaryAccel.TryGetValue(id, out directory))
            {
                return directory;
            }

            return null;
        }

        internal IFile FindFileByInternalId(ulong id)
        {
            IFile file = null;

            if (_internalIdFileAccel.TryGetValue(id, out file))
            {
                return file;
            }

            return null;
        }

        internal IFileSystemElement FindElementByDatabaseId(long id)
        {
            IFileSystemElement element = null;

            if (_databaseIdAccel.TryGetValue(id, out element))
            {
                return element;
            }

            return null;
        }

        /// <summary>
        /// Dictionary.Remove returns false for a missing key instead of throwing, so removing an
        /// element that was never indexed does not fail.
        /// </summary>
        internal void RemoveFile(IFile file)
        {
            if (file.DatabaseId != null)
            {
                _databaseIdAccel.Remove(file.DatabaseId.Value);
            }

            _internalIdFileAccel.Remove(file.InternalId);
        }

        internal void RemoveDirectory(IDirectory directory)
        {
            if (directory.DatabaseId != null)
            {
                _databaseIdAccel.Remove(directory.DatabaseId.Value);
            }

            _internalIdDictionaryAccel.Remove(directory.InternalId);
        }

        internal void ClearIndexes()
        {
            _internalIdDictionaryAccel.Clear();
            _internalIdFileAccel.Clear();
            _databaseIdAccel.Clear();
        }
    }
}
