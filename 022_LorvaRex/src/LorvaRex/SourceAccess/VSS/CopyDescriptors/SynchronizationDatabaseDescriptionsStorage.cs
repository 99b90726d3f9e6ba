using System;
using System.Collections.Generic;
using System.Linq;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace LorvaRex.SourceAccess.VSS.CopyDescriptors
{
    /// <summary>
    /// The descriptions of snapshots, their usages by transfer groups and the working copies, kept
    /// in the synchronization database so that a restarted service cleans up what an earlier run
    /// left. One reentrant lock makes each exclusive section atomic for this process.
    /// </summary>
    public class DescriptionsStorage : IDescriptionsStorage
    {
        private readonly ISynchronizationDatabase _database;
        private readonly object _sync = new object();

        public DescriptionsStorage(ISynchronizationDatabase database)
        {
            if (database == null)
                throw new ArgumentNullException("database");
            _database = database;
        }

        public T ExclusivelyForStorageOrCache<T>(ExclusiveOnStorageOrCacheAction<T> action)
        {
            lock (_sync)
                return action();
        }

        public void ExclusivelyForStorageOrCacheVoid(ExclusiveOnStorageOrCacheVoidAction action)
        {
            lock (_sync)
                action();
        }

        public void AddSnapshot(SnapshotData description)
        {
            using (IDatabaseLock dbLock = _database.GetDatabaseWriteLock(false))
                _database.AddSnapshot(description, dbLock);
        }

        public void AddSnapshotUsage(SnapshotUsageData usageData)
        {
            using (IDatabaseLock dbLock = _database.GetDatabaseWriteLock(false))
                _database.AddSnapshotUsage(usageData, dbLock);
        }

        /// <summary>
        /// Records a new working copy; its database id is set by the insert.
        /// </summary>
        public void AddWorkingCopy(WorkingCopyData workingCopy)
        {
            using (IDatabaseLock dbLock = _database.GetDatabaseWriteLock(false))
                _database.AddWorkingCopy(workingCopy, dbLock);
        }

        public void UpdateWorkingCopy(WorkingCopyData workingCopy)
        {
            using (IDatabaseLock dbLock = _database.GetDatabaseWriteLock(false))
                _database.UpdateWorkingCopy(workingCopy, dbLock);
        }

        public void DeleteWorkingCopyDescriptionByGuid(Guid workingCopyId)
        {
            WorkingCopyData workingCopy = GetWorkingCopyDescriptionByGuid(workingCopyId);
            if (workingCopy == null)
                return;
            using (IDatabaseLock dbLock = _database.GetDatabaseWriteLock(false))
                _database.DeleteWorkingCopy(workingCopy, dbLock);
        }

        public void DeleteSnapshotAndItsUsagesByGuid(Guid guid)
        {
            SnapshotData snapshot = GetSnapshotByGuid(guid);
            if (snapshot == null)
                return;
            using (IDatabaseLock dbLock = _database.GetDatabaseWriteLock(false))
            {
                foreach (SnapshotUsageData usage in _database.GetAllSnapshotUsages().Where(u => u.SnapshotId == snapshot.Id).ToList())
                    _database.DeleteSnapshotUsage(usage, dbLock);
                _database.DeleteSnapshot(snapshot, dbLock);
            }
        }

        public void DeleteSnapshotUsageByGroupGuid(Guid transferGroupGuid)
        {
            using (IDatabaseLock dbLock = _database.GetDatabaseWriteLock(false))
            {
                foreach (SnapshotUsageData usage in _database.GetAllSnapshotUsages().Where(u => u.TransferGroupGuid == transferGroupGuid).ToList())
                    _database.DeleteSnapshotUsage(usage, dbLock);
            }
        }

        public WorkingCopyData GetWorkingCopyDescriptionByGuid(Guid workingCopyId)
        {
            return _database.GetAllWorkingCopies().FirstOrDefault(w => w.WorkingCopyGuid == workingCopyId);
        }

        public SnapshotData GetSnapshotByGuid(Guid guid)
        {
            return _database.GetAllSnapshots().FirstOrDefault(s => s.SnapshotGuid == guid);
        }

        public Guid GetSnapshotUsedByGroup(Guid transferGroup)
        {
            SnapshotUsageData usage = _database.GetAllSnapshotUsages().FirstOrDefault(u => u.TransferGroupGuid == transferGroup);
            if (usage == null)
                return default(Guid);
            SnapshotData snapshot = _database.GetAllSnapshots().FirstOrDefault(s => s.Id == usage.SnapshotId);
            return snapshot == null ? default(Guid) : snapshot.SnapshotGuid;
        }

        public ICollection<Guid> GetTransferGroupsForSnapshot(Guid snapshotId)
        {
            SnapshotData snapshot = GetSnapshotByGuid(snapshotId);
            if (snapshot == null)
                return new List<Guid>();
            return _database.GetAllSnapshotUsages().Where(u => u.SnapshotId == snapshot.Id).Select(u => u.TransferGroupGuid).ToList();
        }

        public ICollection<Guid> GetWorkingCopies()
        {
            return _database.GetAllWorkingCopies().Select(w => w.WorkingCopyGuid).ToList();
        }

        public ICollection<Guid> GetSnapshots()
        {
            return _database.GetAllSnapshots().Select(s => s.SnapshotGuid).ToList();
        }

        public ICollection<Guid> GetSnapshotUsages()
        {
            return _database.GetAllSnapshotUsages().Select(u => u.TransferGroupGuid).Distinct().ToList();
        }
    }
}
