/*
 * Keeps an in-memory cache of VSS snapshot properties keyed by snapshot Guid, alongside the
 * snapshot, usage and working-copy records held in IDescriptionsStorage, plus backup components
 * held per snapshot. Construction first fills the cache from every snapshot the storage lists,
 * dropping those VSS no longer knows, then runs the cleanup pass. Public members run their work
 * inside the storage's exclusive section, and several of them enter it again from inside it (for
 * example DeleteAllSnapshots calls DoOnAllIBardSnapshots, which calls DeleteSnapshotAndUncacheIt).
 * Cleanup runs in a fixed order: orphaned snapshot usages, then unused snapshots, then working
 * copies whose transfer is gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Alphaleonis.Win32.Vss;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using LorvaRex.SourceAccess.VSS.CopyDescriptors;

namespace LorvaRex.SourceAccess.VSS
{
    /// <summary>
    /// Single point to store all information related to shadow copies and working files.
    /// 
    /// </summary>
    class SnapshotAndWorkingCopiesCache
    {
        /// <summary>
        /// Callback that DoOnAllIBardSnapshots runs once for each cached snapshot whose device
        /// object can still be opened.
        /// </summary>
        public delegate void ActionOnIBardSnapshot(VssSnapshotProperties snapshot);

        /// <summary>
        /// Backup components stored per snapshot Guid so they stay referenced; they are disposed
        /// and removed when their snapshot is deleted by DeleteAllSnapshots or
        /// DeleteUnusedSnapshots.
        /// </summary>
        private Dictionary<Guid, IVssBackupComponents> _componentsHeap = new Dictionary<Guid, IVssBackupComponents>();

        private readonly ShadowCopyManagerConfiguration _configuration;

        /// <summary>
        /// Mirrors the snapshot records in storage; entries are added and removed together with
        /// those records.
        /// </summary>
        private Dictionary<Guid, VssSnapshotProperties> _cachedSnapshotProperties = new Dictionary<Guid, VssSnapshotProperties>();

        private readonly IUploadTasksStatistics _statistics;

        private readonly IDescriptionsStorage _storage;

        private readonly IVssImplementation _vssImplementation;

        public void AddSnapshotAndCacheIt(Guid snapshotGuid, SnapshotData snapshotData, VssSnapshotProperties properties)
        {
            // The storage record and the cache entry are changed in one exclusive section so other
            // callers never see one without the other; Dictionary.Add throws if the Guid is
            // already cached.
            _storage.ExclusivelyForStorageOrCacheVoid(delegate()
            {
                _storage.AddSnapshot(snapshotData);
                _cachedSnapshotProperties.Add(snapshotGuid, properties);
            }
                );
        }

        public void DeleteSnapshotAndUncacheIt(Guid snapshotGuid)
        {
            _storage.ExclusivelyForStorageOrCacheVoid(delegate()
            {
                _storage.DeleteSnapshotAndItsUsagesByGuid(snapshotGuid);
                // Dictionary.Remove does nothing when the Guid is absent, so deleting an uncached
                // snapshot still clears storage.
                _cachedSnapshotProperties.Remove(snapshotGuid);
            }
                );
        }

        public VssSnapshotProperties GetSnapshotProperties(Guid snapshotGuid)
        {
            return _storage.ExclusivelyForStorageOrCache
                <VssSnapshotProperties>
                (delegate()
                {
                    // An unknown Guid yields null rather than an exception, so callers must check
                    // the result.
                    if (!_cachedSnapshotProperties.ContainsKey(snapshotGuid))
                        return null;

                    return _cachedSnapshotProperties[snapshotGuid];
                }

                );
        }
 
        public void ReleaseComponentsHeap()
        {
            _storage.ExclusivelyForStorageOrCacheVoid(delegate()
            {
                // Disposes every held components object; the dictionary entries are left in place.
                foreach (var item in _componentsHeap.Values)
                {
                    item.Dispose();
                }
            });
        }

        public void SaveBackupComponentsFromGarbageCollection(Guid snapshot, IVssBackupComponents components)
        {
            // This runs inside the storage lock, and adding a snapshot Guid already present
            // throws.
            _storage.ExclusivelyForStorageOrCacheVoid(delegate()
            {
                _componentsHeap.Add(snapshot, components);
            });
        }

        public void DoOnAllIBardSnapshots(ActionOnIBardSnapshot action)
        {
            _storage.ExclusivelyForStorageOrCacheVoid(delegate()
            {
                // Guids to drop are gathered first and removed after the loop, because removing
                // from the dictionary while enumerating its Keys would throw.
                var deletionList = new List<Guid>();

                foreach (Guid cachedKey in _cachedSnapshotProperties.Keys)
                {
                    var properties = _cachedSnapshotProperties[cachedKey];

                    // A snapshot whose device object cannot be opened is treated as gone: it is
                    // dropped without running the action.
                    if (!(SCMPathsHelper.SnapshotExists(properties)))
                    {
                        deletionList.Add(cachedKey);
                        continue;
                    }

                    try
                    {
                        // Only VssObjectNotFoundException marks the snapshot for removal; any
                        // other exception leaves the loop and skips the deletions below.
                        action(properties);
                    }
                    catch (VssObjectNotFoundException)
                    {
                        deletionList.Add(cachedKey);
                    }
                }

                foreach (Guid key in deletionList)
                {
                    // Re-enters the exclusive section from inside it, removing both the storage
                    // record with its usages and the cache entry.
                    DeleteSnapshotAndUncacheIt(key);
                }
            });
        }

        /// <summary>
        /// Called from the constructor outside the exclusive section, before cleanup, so the cache
        /// holds every snapshot VSS still reports.
        /// </summary>
        private void LoadSnapshotPropertiesCache()
        {
            using (var components = _vssImplementation.CreateVssBackupComponents())
            {
                // The components must be initialized and given the default context before snapshot
                // properties can be queried.
                components.InitializeForBackup(null);
                SCMActionHelper.SetDefaultSnapshotContext(components);
                var snapshotIds = _storage.GetSnapshots();
                var deletionList = new List<Guid>();

                foreach (Guid snapshotId in snapshotIds)
                {
                    try
                    {
                        VssSnapshotProperties properties = components.GetSnapshotProperties(snapshotId);
                        _cachedSnapshotProperties.Add(snapshotId, properties);
                    }
                    catch (VssObjectNotFoundException)
                    {
                        deletionList.Add(snapshotId);
                    }
                }

                foreach (Guid guid in deletionList)
                {
                    // Only storage needs clearing here, since snapshots that failed lookup were
                    // never added to the cache.
                    _storage.DeleteSnapshotAndItsUsagesByGuid(guid);
                }
            }
        }

        /// <summary>
        /// Fields are set before loading and cleanup because DeleteUnusedWorkingCopies reads the
        /// configuration and DeleteUnusedSnapshots relies on the filled cache.
        /// </summary>
        public SnapshotAndWorkingCopiesCache(IUploadTasksStatistics statistics, IDescriptionsStorage storage,
            IVssImplementation implementation, ShadowCopyManagerConfiguration configuration)
        {
            _statistics = statistics;
            _storage = storage;
            _vssImplementation = implementation;
            _configuration = configuration;

            LoadSnapshotPropertiesCache();

            CleanUpUnusedCopiesAndSnapshots();
        }

        /// <summary>
        /// Drops snapshot usages whose transfer group the statistics no longer know, so those
        /// groups stop keeping a snapshot alive.
        /// </summary>
        private void DeleteUnusedSnapshotUsages()
        {
            var transferGroupsWithShadowCopies = _storage.GetSnapshotUsages();
            var transferGroupsToDelete = new List<Guid>();

            foreach (Guid transferGroupId in transferGroupsWithShadowCopies)
            {
                if (!_statistics.ExistsTransferGroup(transferGroupId))
                    transferGroupsToDelete.Add(transferGroupId);
            }

            foreach (Guid guidToDelete in transferGroupsToDelete)
            {
                _storage.DeleteSnapshotUsageByGroupGuid(guidToDelete);
            }
        }

        /// <summary>
        /// Deletes every live cached snapshot whose original volume maps to rootPath by exact
        /// string match; for example "C:\" matches a drive root while "C:" does not.
        /// </summary>
        public void DeleteAllSnapshots(string rootPath)
        {
            _storage.ExclusivelyForStorageOrCacheVoid(delegate()
            {
                LinkedList<Guid> deletionList = new LinkedList<Guid>();

                DoOnAllIBardSnapshots(
                    delegate(VssSnapshotProperties properties)
                    {
                        // Null when no current drive has this volume name, which never equals a
                        // non-null rootPath.
                        var snapshotRoot = SCMPathsHelper.GetRootDirFromVolumeUUID(properties.OriginalVolumeName);
                        SnapshotData snapshotData = _storage.GetSnapshotByGuid(
                            properties.SnapshotId);
                        if (rootPath == snapshotRoot)
                        {
                            deletionList.AddLast(snapshotData.SnapshotGuid);
                        }
                    });

                // Deletion happens after enumeration, with its own initialized components object.
                using (var components = _vssImplementation.CreateVssBackupComponents())
                {
                    components.InitializeForBackup(null);

                    SCMActionHelper.SetDefaultSnapshotContext(components);

                    foreach (Guid snapshotToDelete in deletionList)
                    {
                        try
                        {
                            components.DeleteSnapshot(snapshotToDelete, true);
                        }
                        catch (VssObjectNotFoundException)
                        {
                        }
                        finally
                        {
                            DeleteSnapshotAndUncacheIt(snapshotToDelete);
                            if (_componentsHeap.ContainsKey(snapshotToDelete))
                            {
                                _componentsHeap[snapshotToDelete].Dispose();
                                _componentsHeap.Remove(snapshotToDelete);
                            }
                        }
                    }
                }
            }
                );
        }

        /// <summary>
        /// Marks for deletion a snapshot with no transfer groups that is either too old for the
        /// oldest pending task on its volume or dated after the current clock; any snapshot still
        /// used by a group is kept.
        /// </summary>
        private void DeleteUnusedSnapshots()
        {
            var deletionList = new LinkedList<Guid>();

            DoOnAllIBardSnapshots(
                delegate(VssSnapshotProperties properties)
                {
                    string snapshotRoot = SCMPathsHelper.GetRootDirFromVolumeUUID(properties.OriginalVolumeName);
                    DateTime oldestTaskTimeStamp = _statistics.GetOldestTransferTask(snapshotRoot);

                    SnapshotData arrbitraryData = _storage.GetSnapshotByGuid(properties.SnapshotId);

                    // Age is judged by SCMActionHelper.CanUseSoOldSnapshot from the oldest task
                    // time on the volume and the snapshot's creation time.
                    bool snapshotTooOld = !SCMActionHelper.CanUseSoOldSnapshot(oldestTaskTimeStamp, arrbitraryData.CreationTime);
                    // A creation time later than now, for example after the clock was moved back,
                    // also makes an unused snapshot removable.
                    bool snapshotIsAbnormallyInTheFuture = (arrbitraryData.CreationTime > DateTime.Now);
                    bool arbitraryDataHasTransferTasks = (_storage.GetTransferGroupsForSnapshot(arrbitraryData.SnapshotGuid).Count > 0);

                    if (!arbitraryDataHasTransferTasks)
                        if (snapshotTooOld || snapshotIsAbnormallyInTheFuture)
                            deletionList.AddLast(arrbitraryData.SnapshotGuid);
                }
            );

            using (var components = _vssImplementation.CreateVssBackupComponents())
            {
                components.InitializeForBackup(null);

                SCMActionHelper.SetDefaultSnapshotContext(components);

                foreach (Guid key in deletionList)
                {
                    try
                    {
                        components.DeleteSnapshot(key, true);
                    }
                    catch (VssObjectNotFoundException)
                    {
                    }
                    finally
                    {
                        DeleteSnapshotAndUncacheIt(key);
                        if (_componentsHeap.ContainsKey(key))
                        {
                            _componentsHeap[key].Dispose();
                            _componentsHeap.Remove(key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the buffer file and record of each working copy whose transfer id the statistics
        /// no longer know; the file path is WorkingCopyArea joined with "{group}-{id}.tmp", for
        /// example "…\{group}-7.tmp".
        /// </summary>
        private void DeleteUnusedWorkingCopies()
        {
            var deletionList = new LinkedList<Guid>();

            foreach (Guid key in _storage.GetWorkingCopies())
            {
                var workingCopyData = _storage.GetWorkingCopyDescriptionByGuid(key);
                string workingCopyRoot = Path.GetPathRoot(workingCopyData.OriginalPath);

                if (!_statistics.ExistsTransferId(key))
                {
                    try
                    {
                        // File.Delete does not throw when the file is already missing, so a
                        // vanished buffer still lets its record be dropped.
                        File.Delete(SCMPathsHelper.GetWorkingCopyFileName(_configuration.WorkingCopyArea,
                                                                          workingCopyData.TransferGroup,
                                                                          workingCopyData.Id));
                        deletionList.AddLast(key);
                    }
                    catch (IOException)
                    {
                        if (File.Exists(SCMPathsHelper.GetWorkingCopyFileName(_configuration.WorkingCopyArea,
                                                                              workingCopyData.TransferGroup,
                                                                              workingCopyData.Id)))
                            continue;
                    }
                }

            }

            // Records are deleted after the loop so the collection being enumerated is not changed
            // during it.
            foreach (Guid item in deletionList)
            {
                _storage.DeleteWorkingCopyDescriptionByGuid(item);
            }
        }

        public void CleanUpUnusedCopiesAndSnapshots()
        {
            // Usages go first so groups that no longer exist stop protecting snapshots, then
            // snapshots, then working copies, all in one exclusive section.
            _storage.ExclusivelyForStorageOrCacheVoid(delegate()
                                {
                                    DeleteUnusedSnapshotUsages();
                                    DeleteUnusedSnapshots();
                                    DeleteUnusedWorkingCopies();
                                }
            );
        }

    }
}
