using System;
using System.Collections.Generic;
using System.Linq;
using CymeVel.DatabaseCommon;
using DatabaseCommonTools;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.RemoteCommunication;
using JalraNia.TaskScheduler;
using RalvoRix.Paths;
using WelvoDor.DataElements;
using WelvoDor.Properties;
using Schedule = JalraNia.TaskScheduler.Schedule;

namespace WelvoDor
{
    /// <summary>
    /// The local synchronization database of a user profile (synch.dat): backup roots, the
    /// synchronized folders and files, filters, schedules, credentials, VSS snapshots and working
    /// copies, USN journal positions and deferred synchronizations. It creates the file at the
    /// current version when it is missing, and runs every write under the write lock of the
    /// creation handle's lockable database (the lock a caller passes, or one taken for the call).
    /// </summary>
    public class SQLiteSynchronizationDatabase : MarshalByRefObject, ISynchronizationDatabase
    {
        /// <summary>
        /// The version of the schema that Resources.dbcreate creates.
        /// </summary>
        public const int CurrentDatabaseVersion = 16;

        private readonly LockableDatabase _lockableDatabase;
        private readonly SQLiteActionsPerformer _performer;

        /// <summary>
        /// Prepares the database file of the handle: a missing file is created at the current
        /// version (the handle then tells CreatedFromBegining and the prepared version); an
        /// existing one is kept at the version the handle predicts. The SQL layer keeps no user
        /// SID, so userSid is not stored.
        /// </summary>
        public SQLiteSynchronizationDatabase(LocalDatabaseCreationHandle creationHandle, ISQLiteConnectionProvider connectionProvider,
            string userSid)
        {
            _lockableDatabase = (LockableDatabase)creationHandle.LockableDatabase;

            var creator = new SQLiteScriptDatabaseCreator(connectionProvider, creationHandle);
            creator.MostCurrentDatabaseVersion = CurrentDatabaseVersion;
            creator.AddCreatingScript(Resources.dbcreate);
            creator.PrepareDatabase();

            _performer = new SQLiteActionsPerformer(connectionProvider);
            _performer.FilterDBHelper.InitializeDefaultFilter((long)_performer.GetDefaultIdForFilters());
        }

        private void Write(IDatabaseLock dbLock, LockableDatabase.WriteMethod method)
        {
            _lockableDatabase.PerformDBWriteOperation(dbLock, method);
        }

        /// <summary>
        /// The default schedules (files and databases) are made by the scheduler when the
        /// database has none, so that their triggers are registered as well.
        /// </summary>
        public void InitializeDefaultValues(IScheduler schedulesFacade)
        {
            if (_performer.GetDefaultScheduleFilesId() == null)
            {
                schedulesFacade.PersistWithoutRecoveryInfo(Schedule.GetDefaultFilesSchedule());
            }
            if (_performer.GetDefaultScheduleDatabasesId() == null)
            {
                schedulesFacade.PersistWithoutRecoveryInfo(Schedule.GetDefaultDBSchedule());
            }
        }

        public void Dispose()
        {
            _performer.Dispose();
        }

        public IDatabaseLock GetDatabaseWriteLock(bool lockImmediately)
        {
            return _lockableDatabase.GetDatabaseWriteLock(lockImmediately);
        }

        #region Snapshots, working copies, USN journals, deferred synchronizations

        public void AddSnapshot(SnapshotData snapshot, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.AddSnapshot(snapshot));
        }

        public void AddWorkingCopy(WorkingCopyData workinCopy, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.AddWorkingCopy(workinCopy));
        }

        public void AddSnapshotUsage(SnapshotUsageData usageData, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.AddSnapshotUsage(usageData));
        }

        public ICollection<WorkingCopyData> GetAllWorkingCopies()
        {
            return _performer.GetAllWorkingCopies();
        }

        public ICollection<SnapshotData> GetAllSnapshots()
        {
            return _performer.GetAllSnapshots();
        }

        public ICollection<SnapshotUsageData> GetAllSnapshotUsages()
        {
            return _performer.GetAllSnapshotUsages();
        }

        public ICollection<ISynchronizedElement> GetAllFailedElements()
        {
            return _performer.GetAllFailedElements();
        }

        public void DeleteSnapshot(SnapshotData snapshot, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.DeleteSingleSnapshot(snapshot));
        }

        public void DeleteWorkingCopy(WorkingCopyData workingCopy, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.DeleteSingleWorkingCopy(workingCopy));
        }

        public void DeleteSnapshotUsage(SnapshotUsageData snapshotUsage, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.DeleteSnapshotUsage(snapshotUsage));
        }

        public void UpdateWorkingCopy(WorkingCopyData workingCopy, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.UpdateWorkingCopy(workingCopy));
        }

        public void DeleteUSNTrackingData(USNJournalTrackingData data, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.DeleteUSNTrackingData(data));
        }

        public void UpdateUSNTrackingData(USNJournalTrackingData data, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.UpdateUSNTrackingData(data));
        }

        public void AddUSNTrackingData(USNJournalTrackingData trackingData, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.AddUSNTrackingData(trackingData));
        }

        public void DeleteDeferredSynchronization(DeferredSynchronizationData deferredSynchronizationData, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.DeleteDeferredSynchronization(deferredSynchronizationData));
        }

        public ICollection<USNJournalTrackingData> GetAllUSNTrackingData()
        {
            return _performer.GetAllUSNTrackingData();
        }

        public ICollection<DeferredSynchronizationData> GetAllDeferredSynchronizations()
        {
            return _performer.GetAllDeferredSynchronizations();
        }

        #endregion

        #region Queries

        public bool FileExistsInDatabase(IBardVisualRemotePath remotePath)
        {
            return _performer.FileExistsInDatabase(remotePath);
        }

        public bool FolderExistsInDatabase(IBardVisualRemotePath remotePath)
        {
            return _performer.FolderExistsInDatabase(remotePath);
        }

        public bool FileExistsInDatabase(IBardLocalPath localPath)
        {
            return _performer.FileExistsInDatabase(localPath);
        }

        public bool FolderExistsInDatabase(IBardLocalPath localPath)
        {
            return _performer.FolderExistsInDatabase(localPath);
        }

        public bool DefferedSynchronizationsExists(IBardVisualRemotePath remotePath)
        {
            return _performer.DefferedSynchronizationsExists(remotePath);
        }

        public ICollection<ISynchronizationRoot> GetTwoWaySynchronizationTasks()
        {
            return _performer.GetSynchronizationRootElements().Where(r => r.TwoWaySync).Cast<ISynchronizationRoot>().ToList();
        }

        public ICollection<ISynchronizationRoot> GetRootElements()
        {
            return _performer.GetSynchronizationRootElements().Cast<ISynchronizationRoot>().ToList();
        }

        public ISynchronizationRoot GetRootNode(IBardVisualRemotePath remotePath)
        {
            return _performer.GetRootNodeWithExceptionThrowing(remotePath);
        }

        public ISynchronizationRoot GetRootNode(IBardLocalPath localPath)
        {
            return _performer.GetRootNodeWithExceptionThrowing(localPath);
        }

        public ICollection<ISynchronizationRoot> GetSynchronizationRootChildren(IBardVisualRemotePath root)
        {
            return _performer.GetSynchronizationRootChildren(root);
        }

        public bool TryToGetRootNode(IBardLocalPath localPath, out ISynchronizationRoot root)
        {
            RootElementData rootNode;
            bool found = _performer.TryToGetRootNode(localPath, out rootNode);
            root = rootNode;
            return found;
        }

        public bool TryToGetRootNode(IBardVisualRemotePath remotePath, out ISynchronizationRoot root)
        {
            RootElementData rootNode;
            bool found = _performer.TryToGetRootNode(remotePath, out rootNode);
            root = rootNode;
            return found;
        }

        public void Reconnect(string oldFilePath, string newFilePath)
        {
            Write(null, () => _performer.Reconnect(oldFilePath, newFilePath));
        }

        public void UpdateSubtreeRemotePaths(IBardVisualRemotePath remotePath, IBardVisualRemotePath newPath)
        {
            Write(null, () => _performer.UpdateSubtreeRemotePaths(remotePath, newPath));
        }

        public ISynchronizedFile GetFileData(IBardLocalPath localPath)
        {
            return _performer.GetFileDataByLocalPath(localPath);
        }

        public ISynchronizedFile GetFileData(IBardVisualRemotePath remotePath)
        {
            return _performer.GetFileDataByRemotePath(remotePath);
        }

        public ICollection<ISynchronizedFile> GetAllFilesData(IBardLocalPath localPathToDirectory)
        {
            return _performer.GetAllFilesDataByLocalPath(localPathToDirectory).Cast<ISynchronizedFile>().ToList();
        }

        public ICollection<ISynchronizedFile> GetAllFilesData(IBardVisualRemotePath remotePath)
        {
            return _performer.GetAllFilesDataByRemotePath(remotePath).Cast<ISynchronizedFile>().ToList();
        }

        public ISynchronizedFolder GetFolderData(IBardLocalPath localPath)
        {
            return _performer.GetFolderDataByLocalPath(localPath);
        }

        public ISynchronizedFolder GetFolderData(IBardVisualRemotePath remotePath)
        {
            return _performer.GetFolderDataByRemotePath(remotePath);
        }

        public ISynchronizedFolder GetFolderData(long remoteId)
        {
            return _performer.GetFolderByRemoteId(remoteId);
        }

        public ICollection<ISynchronizedFolder> GetAllFoldersData(IBardLocalPath localPathToParentDirectory)
        {
            return _performer.GetAllFoldersDataByLocalPath(localPathToParentDirectory).Cast<ISynchronizedFolder>().ToList();
        }

        public ICollection<ISynchronizedFolder> GetAllFoldersData(IBardVisualRemotePath remotePath)
        {
            return _performer.GetAllFoldersDataByRemotePath(remotePath).Cast<ISynchronizedFolder>().ToList();
        }

        /// <summary>
        /// Null when the element is not stored or no root holds it.
        /// </summary>
        public ISynchronizationRoot FindParentRootNode(IBardLocalPath localPathToElement)
        {
            try
            {
                return _performer.FindParentRootNodeByLocalPath(localPathToElement);
            }
            catch (ElementNotFoundException)
            {
                return null;
            }
        }

        public ISynchronizationRoot FindParentRootNode(IBardVisualRemotePath remotePathToElement)
        {
            try
            {
                return _performer.FindParentRootNodeByRemotePath(remotePathToElement);
            }
            catch (ElementNotFoundException)
            {
                return null;
            }
        }

        public ICollection<ISynchronizedFolder> GetAllSynchronizedFolders()
        {
            return _performer.GetAllFoldersByStatus(SynchronizationStatus.Synchronized).Cast<ISynchronizedFolder>().ToList();
        }

        public ISynchronizedElement GetElementData(IBardVisualRemotePath remotePath)
        {
            return _performer.GetElementDataByRemotePath(remotePath);
        }

        public IBardLocalPath GetLocalPath(IBardVisualRemotePath remotePath)
        {
            return _performer.GetElementDataByRemotePath(remotePath).LocalPath;
        }

        public bool TryGetElementData(IBardVisualRemotePath remotePath, out ISynchronizedElement element)
        {
            return _performer.TryGetElementDataByRemotePath(remotePath, out element);
        }

        public bool TryGetElementData(IBardLocalPath localPath, out ISynchronizedElement element)
        {
            return _performer.TryGetElementDataByLocalPath(localPath, out element);
        }

        public ISynchronizedElement GetElementData(IBardLocalPath localPath)
        {
            return _performer.GetElementDataByLocalPath(localPath);
        }

        public bool IsSynchronized(IBardLocalPath localPath)
        {
            return _performer.IsSynchronized(localPath);
        }

        public bool IsSynchronized(IBardVisualRemotePath remotePath)
        {
            return _performer.IsSynchronized(remotePath);
        }

        public bool IsIgnored(IBardLocalPath localPath)
        {
            return _performer.IsIgnored(localPath);
        }

        public ICollection<ISynchronizedElement> GetAllElementBelow(IBardVisualRemotePath iBardVisualRemotePath)
        {
            return _performer.GetAllElementBelow(iBardVisualRemotePath).Cast<ISynchronizedElement>().ToList();
        }

        public IElementsCache GetAllElementBelowCached(IBardVisualRemotePath remotePath, bool dontCacheElements = false)
        {
            return new ElementsCache(this, remotePath, dontCacheElements);
        }

        #endregion

        #region Changes of elements

        public void AddToSynchronizationAsNonRoot(IBardLocalPath localPath, IBardVisualRemotePath remotePath,
            LocalElementStatus localStatus, LastTransferStatus transferStatus, DateTime modificationTime, long? databaseId)
        {
            AddToSynchronizationAsNonRoot(localPath, remotePath, localStatus, transferStatus, modificationTime, databaseId, null);
        }

        public void AddToSynchronizationAsNonRoot(IBardLocalPath localPath, IBardVisualRemotePath remotePath,
            LocalElementStatus localStatus, LastTransferStatus transferStatus, DateTime modificationTime, long? databaseId, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.AddToSynchronizationAsNonRoot(localPath, remotePath, localStatus, false, false, false,
                transferStatus, modificationTime, databaseId));
        }

        public void AddToSynchronizationAsRoot(IBardLocalPath localPath, IBardVisualRemotePath remotePath,
            IFSInfo localInfo, RemoteFileDescription remoteFileDescription,
            bool forceVSS, LastTransferStatus transferStatus, DateTime modificationTime,
            long? databaseId, long? scheduleId, int? credentials, bool twoWaySync)
        {
            AddToSynchronizationAsRoot(localPath, remotePath, localInfo, remoteFileDescription, forceVSS, transferStatus,
                modificationTime, databaseId, scheduleId, credentials, twoWaySync, null);
        }

        public void AddToSynchronizationAsRoot(IBardLocalPath localPath, IBardVisualRemotePath remotePath,
            IFSInfo localInfo, RemoteFileDescription remoteFileDescription,
            bool forceVSS, LastTransferStatus transferStatus, DateTime modificationTime,
            long? databaseId, long? scheduleId, int? credentials, bool twoWaySync, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.AddToSynchronizationAsRoot(localPath, remotePath, localInfo, remoteFileDescription.IsEncrypted,
                remoteFileDescription.CompressPackages, forceVSS, transferStatus, modificationTime, databaseId, scheduleId, credentials,
                twoWaySync));
        }

        public void TurnOnSynchronizationOnIgnoredElement(IBardLocalPath path, IBardVisualRemotePath remotePath, LastTransferStatus transferStatus,
            DateTime modificationTime)
        {
            Write(null, () => _performer.TurnOnSynchronizationOnIgnoredElement(path, remotePath, transferStatus, modificationTime));
        }

        public void RemoveFromSynchronization(IBardLocalPath localPath)
        {
            RemoveFromSynchronization(localPath, null);
        }

        public void RemoveFromSynchronization(IBardLocalPath localPath, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.RemoveFromSynchronization(localPath));
        }

        public void RemoveFromSynchronization(IBardVisualRemotePath remotePath)
        {
            RemoveFromSynchronization(remotePath, null);
        }

        public void RemoveFromSynchronization(IBardVisualRemotePath remotePath, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.RemoveFromSynchronization(remotePath));
        }

        public void MoveSynchronizedFiles(IBardLocalPath localPath, IBardVisualRemotePath newRemotePath)
        {
            MoveSynchronizedFiles(localPath, newRemotePath, null);
        }

        public void MoveSynchronizedFiles(IBardLocalPath localPath, IBardVisualRemotePath newRemotePath, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.MoveSynchronizedFiles(localPath, newRemotePath));
        }

        public void MoveSynchronizedFiles(IBardVisualRemotePath sourceRemotePath, IBardVisualRemotePath newRemotePath)
        {
            MoveSynchronizedFiles(sourceRemotePath, newRemotePath, null);
        }

        /// <summary>
        /// The element is found by its remote path and moved as the one at its local path.
        /// </summary>
        public void MoveSynchronizedFiles(IBardVisualRemotePath sourceRemotePath, IBardVisualRemotePath newRemotePath, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.MoveSynchronizedFiles(_performer.GetElementDataByRemotePath(sourceRemotePath).LocalPath,
                newRemotePath));
        }

        public void UpdateModificationDate(IBardLocalPath localPath, DateTime date)
        {
            UpdateModificationDate(localPath, date, null);
        }

        public void UpdateModificationDate(IBardLocalPath localPath, DateTime date, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.UpdateModificationDateByLocalPath(localPath, date));
        }

        public void UpdateModificationDate(IBardVisualRemotePath remotePath, DateTime date)
        {
            UpdateModificationDate(remotePath, date, null);
        }

        public void UpdateModificationDate(IBardVisualRemotePath remotePath, DateTime date, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.UpdateModificationDateByRemotePath(remotePath, date));
        }

        public void UpdateRevision(IBardLocalPath localPath, long revision)
        {
            UpdateRevision(localPath, revision, null);
        }

        public void UpdateRevision(IBardLocalPath localPath, long revision, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.UpdateRevision(localPath, revision));
        }

        public void UpdateRevision(IBardVisualRemotePath remotePath, long revision)
        {
            UpdateRevision(remotePath, revision, null);
        }

        public void UpdateRevision(IBardVisualRemotePath remotePath, long revision, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.UpdateRevision(remotePath, revision));
        }

        public void UpdateDatabaseId(IBardLocalPath localPath, long? dbId)
        {
            UpdateDatabaseId(localPath, dbId, null);
        }

        public void UpdateDatabaseId(IBardLocalPath localPath, long? dbId, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.UpdateDatabaseId(localPath, dbId));
        }

        public void UpdateDatabaseId(IBardVisualRemotePath remotePath, long? dbId)
        {
            UpdateDatabaseId(remotePath, dbId, null);
        }

        public void UpdateDatabaseId(IBardVisualRemotePath remotePath, long? dbId, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.UpdateDatabaseId(remotePath, dbId));
        }

        public void UpdateCompression(ISynchronizationRoot task, bool compression, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.SetCompression(task, compression));
        }

        public void UpdateForceVSS(ISynchronizationRoot task, bool forceVSS, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.UpdateForceVSS(task, forceVSS));
        }

        public void UpdateTaskDatabaseID(ISynchronizationRoot task, long? databaseID, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.UpdateTaskDatabaseId(task, databaseID));
        }

        public void UpdateTransferStatus(IBardVisualRemotePath localPath, LastTransferStatus transferStatus, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.UpdateTransferStatusByRemotePath(localPath, transferStatus));
        }

        public void DeleteElement(IBardLocalPath path)
        {
            DeleteElement(path, null);
        }

        public void DeleteElement(IBardLocalPath path, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.DeleteElement(path));
        }

        public void DeleteElement(IBardVisualRemotePath path)
        {
            DeleteElement(path, null);
        }

        public void DeleteElement(IBardVisualRemotePath path, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.DeleteElement(path));
        }

        public void RenameSynchronizedFiles(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath, IBardLocalPath newLocalPath)
        {
            Write(null, () => _performer.RenameSynchronizedElement(oldRemotePath, newRemotePath, newLocalPath));
        }

        public void RenameUnsynchronizedFiles(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath)
        {
            Write(null, () => _performer.RenameUnsynchronizedElement(oldRemotePath, newRemotePath));
        }

        public void SetMinimalModificationDateForSubtree(IBardVisualRemotePath iBardVisualRemotePath, IDatabaseLock dbLock)
        {
            Write(dbLock, () => _performer.SetMinimalModificationDateForElementAndChildren(iBardVisualRemotePath));
        }

        public void UpdateHashsum(IBardLocalPath localPath, string hashsum)
        {
            Write(null, () => _performer.UpdateHashsum(localPath, hashsum));
        }

        #endregion

        #region Filters

        public IFileFilter GetDefaultFilter()
        {
            return _performer.GetDefaultFilter();
        }

        public void DeleteFilter(FilterData filterToDelete, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.DeleteSingleFilter(filterToDelete));
        }

        public void DeleteFilter(FilterData filterToDelete)
        {
            DeleteFilter(filterToDelete, null);
        }

        /// <summary>
        /// A new filter row, named (or own when the name is empty), with no restriction yet; the
        /// caller writes its settings with UpdateFilter.
        /// </summary>
        public FilterData CreateNewFilter(string name)
        {
            var filter = new FilterData(0, false);
            filter.Name = name ?? string.Empty;
            filter.IsNamedProfile = !string.IsNullOrEmpty(name);
            Write(null, () => _performer.AddFilter(filter));
            return filter;
        }

        public FilterData CreateNewFilter()
        {
            return CreateNewFilter(null);
        }

        public ProfiledItemsCollection<FilterData> GetAllFilters()
        {
            return _performer.GetAllFilters();
        }

        public void UpdateFilter(FilterData _filterToSave)
        {
            Write(null, () => _performer.UpdateFilter(_filterToSave));
        }

        public void SetSchedule(ISynchronizationRoot item, long p)
        {
            Write(null, () => _performer.SetSchedule(item, p));
        }

        public void SetFilter(ISynchronizationRoot item, long p)
        {
            Write(null, () => _performer.SetFilter(item, p));
        }

        public IFileFilter GetFilter(ISynchronizationRoot rootNode)
        {
            return _performer.GetFilter(rootNode);
        }

        public IFileFilter GetFilter(IDatabaseServerTask rootNode)
        {
            return _performer.GetFilter(rootNode);
        }

        #endregion

        #region Schedules

        public void AddOrUpdateSchedule(Schedule schedule, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.InsertOrUpdateSchedule(schedule));
        }

        public void DeleteSchedule(long scheduleId, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.DeleteSchedule(scheduleId));
        }

        [Obsolete("Tylko do migracji")]
        public void DeleteSchedule(BaseScheduleData scheduleToDelete, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.DeleteSingleSchedule(new ScheduleData(scheduleToDelete)));
        }

        [Obsolete("Tylko do migracji")]
        public void RemoveSchedule(BaseScheduleData scheduleToDelete)
        {
            DeleteSchedule(scheduleToDelete, null);
        }

        [Obsolete("Tylko do migracji")]
        public ProfiledItemsCollection<BaseScheduleData> GetAllSchedules()
        {
            return new ProfiledItemsCollection<BaseScheduleData>(_performer.GetAllSchedules());
        }

        public string GetScheduleName(long scheduleId)
        {
            return _performer.GetScheduleName(scheduleId);
        }

        public long GetScheduleIdByTriggerId(long triggerId)
        {
            return _performer.GetScheduleIdByTriggerId(triggerId);
        }

        public long[] GetTriggerIdsForSchedule(long scheduleId)
        {
            return _performer.GetTriggerIdsForSchedule(scheduleId);
        }

        public void DeleteTrigger(long triggerId, IDatabaseLock dbKey)
        {
            Write(dbKey, () => _performer.DeleteTrigger(triggerId));
        }

        public IScheduleDescriptor[] GetSchedulesDescriptors()
        {
            return _performer.GetSchedulesDescriptors();
        }

        public bool TriggerExists(long triggerId)
        {
            return _performer.TriggerExists(triggerId);
        }

        public IScheduleDescriptor GetScheduleDescriptor(long scheduleId)
        {
            return _performer.GetScheduleDescriptor(scheduleId);
        }

        public Trigger GetTriggerById(long triggerId)
        {
            return _performer.GetTriggerById(triggerId);
        }

        public Schedule GetSchedule(long scheduleId)
        {
            return _performer.GetSchedule(scheduleId);
        }

        #endregion

        #region Credentials

        public ICollection<CredentialsData> GetAllCredentials()
        {
            return _performer.GetAllCredentials();
        }

        public void InsertCredentials(CredentialsData cred, IDatabaseLock l)
        {
            Write(l, () => _performer.InsertCredentials(cred));
        }

        public void DeleteCredentialsById(CredentialsData cred, IDatabaseLock l)
        {
            Write(l, () => _performer.DeleteCredentials(cred));
        }

        public void UpdateCredentials(CredentialsData data, IDatabaseLock l)
        {
            Write(l, () => _performer.UpdateCredentials(data));
        }

        public void UpdateCredentialsId(ISynchronizationRoot root, int? credentialsID, IDatabaseLock l)
        {
            Write(l, () => _performer.UpdateCredentialsId(root, credentialsID));
        }

        #endregion
    }
}
