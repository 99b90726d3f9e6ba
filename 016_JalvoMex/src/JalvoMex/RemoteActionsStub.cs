/*
 * Wraps four delegates supplied at construction: one that opens a handle, one that computes
 * revision differences, one that deletes a file and one that hashes a file. Each internal method
 * forwards to its delegate, and ToRevisionDictionary also reshapes the result into the
 * FileRevision map that recovery records store.
 */
using System.Collections.Generic;

using RalvoRix.Paths;

using JalraNia.FunctionalSubsystems.CachedFileSystem;
using System;

namespace JalvoMex
{
    using System.Linq;

    public class RemoteActionsStub
    {
        private readonly Func<CymeVelVisualRemotePath, IFileSystemHandle> _fileSystemHandleProvider;
        private readonly Func<IFileRevision[], IFileRevision[]> _fileRevisionDifferenceProvider;
        private readonly Action<CymeVelVisualRemotePath, Int64> _fileDeletionProvider;
        private readonly Func<CymeVelVisualRemotePath, String> _fileHashProvider;

        public RemoteActionsStub(
            Func<CymeVelVisualRemotePath, IFileSystemHandle> fileSystemHandleProvider,
            Func<IFileRevision[], IFileRevision[]> fileRevisionDifferenceProvider,
            Action<CymeVelVisualRemotePath, Int64> fileDeletionProvider,
            Func< CymeVelVisualRemotePath, String > fileHashProvider)
        {
            _fileSystemHandleProvider = fileSystemHandleProvider;
            _fileRevisionDifferenceProvider = fileRevisionDifferenceProvider;
            _fileDeletionProvider = fileDeletionProvider;
            _fileHashProvider = fileHashProvider;
        }

        internal IFileSystemHandle GetFileSystemHandle( CymeVelVisualRemotePath path )
        {
            return _fileSystemHandleProvider(path);
        }

        internal IDictionary<Int64, FileRevision> ToRevisionDictionary(IDictionary<Int64, IFileRevision> fileRevisionDifferences)
        {
            // Only the values go to the provider, so the input keys play no part in the result.
            IFileRevision[] revisions = _fileRevisionDifferenceProvider(fileRevisionDifferences.Values.ToArray());
            // The result is keyed by each returned FileId. A null FileId makes .Value throw
            // InvalidOperationException, and a FileId returned twice makes ToDictionary throw
            // ArgumentException. Each entry is rebuilt as a concrete FileRevision.
            return revisions.ToDictionary(x => x.FileId.Value, x => new FileRevision(x.FileId, x.Revision));
        }

        internal void DeleteFile(CymeVelVisualRemotePath path, Int64 fileId)
        {
            _fileDeletionProvider(path, fileId);
        }

        internal String GetFileHash( CymeVelVisualRemotePath path )
        {
            return _fileHashProvider(path);
        }
    }
}
