using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;

namespace IBardHighLevel.SynchronizationDatabaseWrapper
{
    /// <summary>
    /// Locks on the synchronization database by remote path. A subtree lock (a structural change:
    /// move, rename, delete, adding a root) excludes any other subtree lock above or below it; it
    /// is refused with SynchronizationSubtreeIsLockedException. The synchronization walker's lock on
    /// an element is only tried: null when the element is in a locked subtree or already walked.
    /// A transfer lock waits until its element is free of subtree locks and of another transfer.
    /// </summary>
    public class SynchronizationDatabaseHandlesManager : ISynchronizationDatabaseHandlesManager
    {
        private readonly ISynchronizationDatabase _database;
        private readonly object _sync = new object();
        private readonly List<IBardVisualRemotePath> _subtrees = new List<IBardVisualRemotePath>();
        private readonly HashSet<string> _walkerElements = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
        private readonly HashSet<string> _transferElements = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

        public SynchronizationDatabaseHandlesManager(ISynchronizationDatabase database)
        {
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }
            _database = database;
        }

        public IBardLocalPath GetLocalPath(IBardVisualRemotePath remotePath)
        {
            return _database.GetLocalPath(remotePath);
        }

        public ISynchronizationDatabaseSubtreeHandle AcquireSubtreeOperationLock(IBardVisualRemotePath remotePath)
        {
            lock (_sync)
            {
                foreach (IBardVisualRemotePath locked in _subtrees)
                {
                    if (Overlap(locked, remotePath))
                    {
                        throw new SynchronizationSubtreeIsLockedException(Language.Resource.SSILE_SynchronizationSubtreeIsLockedExceptionMessage);
                    }
                }
                _subtrees.Add(remotePath);
            }
            return new SubtreeHandle(this, remotePath);
        }

        public IDisposable AcquireSynchronizationWalkerElementLock(IBardVisualRemotePath remotePath)
        {
            lock (_sync)
            {
                if (IsInLockedSubtree(remotePath) || !_walkerElements.Add(remotePath.FullPath))
                {
                    return null;
                }
            }
            return new ElementLock(this, _walkerElements, remotePath.FullPath);
        }

        public IDisposable AcquireDownloadTransferLock(IBardVisualRemotePath remotePath)
        {
            return AcquireTransferLock(remotePath);
        }

        public IDisposable AcquireUploadTransferLock(IBardVisualRemotePath remotePath)
        {
            return AcquireTransferLock(remotePath);
        }

        private IDisposable AcquireTransferLock(IBardVisualRemotePath remotePath)
        {
            lock (_sync)
            {
                while (IsInLockedSubtree(remotePath) || _transferElements.Contains(remotePath.FullPath))
                {
                    Monitor.Wait(_sync);
                }
                _transferElements.Add(remotePath.FullPath);
            }
            return new ElementLock(this, _transferElements, remotePath.FullPath);
        }

        private bool IsInLockedSubtree(IBardVisualRemotePath remotePath)
        {
            foreach (IBardVisualRemotePath locked in _subtrees)
            {
                if (IsSameOrBelow(remotePath, locked))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Overlap(IBardVisualRemotePath a, IBardVisualRemotePath b)
        {
            return IsSameOrBelow(a, b) || IsSameOrBelow(b, a);
        }

        private static bool IsSameOrBelow(IBardVisualRemotePath path, IBardVisualRemotePath ancestor)
        {
            string p = path.FullPath.TrimEnd('\\', '/');
            string a = ancestor.FullPath.TrimEnd('\\', '/');
            if (p.Equals(a, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return p.Length > a.Length && p.StartsWith(a, StringComparison.InvariantCultureIgnoreCase) &&
                   (p[a.Length] == '\\' || p[a.Length] == '/' || a.Length == 0);
        }

        private void Release(ICollection<string> set, string key)
        {
            lock (_sync)
            {
                set.Remove(key);
                Monitor.PulseAll(_sync);
            }
        }

        private void ReleaseSubtree(IBardVisualRemotePath remotePath)
        {
            lock (_sync)
            {
                _subtrees.Remove(remotePath);
                Monitor.PulseAll(_sync);
            }
        }

        private sealed class ElementLock : IDisposable
        {
            private readonly SynchronizationDatabaseHandlesManager _owner;
            private readonly ICollection<string> _set;
            private readonly string _key;
            private int _released;

            public ElementLock(SynchronizationDatabaseHandlesManager owner, ICollection<string> set, string key)
            {
                _owner = owner;
                _set = set;
                _key = key;
            }

            public void Dispose()
            {
                if (Interlocked.Exchange(ref _released, 1) == 0)
                {
                    _owner.Release(_set, _key);
                }
            }
        }

        /// <summary>
        /// The locked subtree; its changes go to the synchronization database.
        /// </summary>
        private sealed class SubtreeHandle : ISynchronizationDatabaseSubtreeHandle
        {
            private readonly SynchronizationDatabaseHandlesManager _owner;
            private readonly IBardVisualRemotePath _remotePath;
            private int _released;

            public SubtreeHandle(SynchronizationDatabaseHandlesManager owner, IBardVisualRemotePath remotePath)
            {
                _owner = owner;
                _remotePath = remotePath;
            }

            private ISynchronizationDatabase Database
            {
                get { return _owner._database; }
            }

            public IBardVisualRemotePath RemotePath
            {
                get { return _remotePath; }
            }

            public void MoveTo(ISynchronizationDatabaseSubtreeHandle newSubtree)
            {
                if (!Database.IsSynchronized(_remotePath))
                {
                    Database.RenameUnsynchronizedFiles(_remotePath, newSubtree.RemotePath);
                    return;
                }
                Database.MoveSynchronizedFiles(_remotePath, newSubtree.RemotePath);
            }

            public void MoveToWithoutTargetLock(IBardVisualRemotePath remotePath)
            {
                Database.MoveSynchronizedFiles(_remotePath, remotePath);
            }

            public void DeleteIfExists()
            {
                ISynchronizedElement element;
                if (Database.TryGetElementData(_remotePath, out element))
                {
                    Database.RemoveFromSynchronization(_remotePath);
                }
            }

            public void Create(IBardLocalPath localPath, IFSInfo localInfo, RemoteFileDescription remoteFileDescription, bool forceVSS,
                               long? databaseID, long? scheduleId, int? credentialsId, bool twoWaySync = false)
            {
                Database.AddToSynchronizationAsRoot(localPath, _remotePath, localInfo, remoteFileDescription, forceVSS,
                                                    LastTransferStatus.NotTransferredYet, DateTime.MinValue, databaseID,
                                                    scheduleId, credentialsId, twoWaySync);
            }

            public void RenameTo(ISynchronizationDatabaseSubtreeHandle targetSubtree)
            {
                IBardLocalPath localPath = Database.IsSynchronized(_remotePath) ? Database.GetLocalPath(_remotePath) : null;
                if (localPath == null)
                {
                    Database.RenameUnsynchronizedFiles(_remotePath, targetSubtree.RemotePath);
                    return;
                }
                RenameTo(targetSubtree, localPath.GetParent().Combine(targetSubtree.RemotePath.GetFileName()));
            }

            public void RenameTo(ISynchronizationDatabaseSubtreeHandle targetSubtree, IBardLocalPath localPath)
            {
                Database.RenameSynchronizedFiles(_remotePath, targetSubtree.RemotePath, localPath);
            }

            public void RestoreSynchronizationTo(IBardLocalPath localPath, ISynchronizationRoot root)
            {
                LocalElementStatus status = Directory.Exists(localPath.FullPath) ? LocalElementStatus.LocalDirectory : LocalElementStatus.LocalFile;
                Database.AddToSynchronizationAsNonRoot(localPath, _remotePath, status, LastTransferStatus.NotTransferredYet,
                                                       DateTime.MinValue, null);
            }

            public void Dispose()
            {
                if (Interlocked.Exchange(ref _released, 1) == 0)
                {
                    _owner.ReleaseSubtree(_remotePath);
                }
            }
        }
    }
}
