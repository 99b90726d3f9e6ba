using System;
using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.RemoteCommunication;
using JalraNia.TaskScheduler;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
	/// <summary>
	/// Local store of synchronized files, folders, roots, schedules, filters and credentials; it
	/// can be locked and also holds profiles.
	/// </summary>
	public interface ISynchronizationDatabase : IDisposable, ILockableDatabase, IProfilesDatabase
	{
		void InitializeDefaultValues(IScheduler schedulesFacade);
		#region SnapshotOperations

		/// <summary>
		/// Overloads that take an IDatabaseLock expect the caller to already hold that lock for the
		/// write.
		/// </summary>
		void AddSnapshot(SnapshotData snapshot, IDatabaseLock dbLock);
		
		/// <summary>
		/// Working copies, snapshots and their usages are kept as separate records and are added
		/// and deleted one by one.
		/// </summary>
		void AddWorkingCopy(WorkingCopyData workinCopy, IDatabaseLock dbLock);

		void AddSnapshotUsage(SnapshotUsageData usageData, IDatabaseLock dbLock);

		ICollection<WorkingCopyData> GetAllWorkingCopies();

		ICollection<SnapshotData> GetAllSnapshots();

		ICollection<SnapshotUsageData> GetAllSnapshotUsages();

		/// <summary>
		/// Returns information about files that failed during the synchronization.
		/// </summary>
		/// <returns></returns>
		ICollection<ISynchronizedElement> GetAllFailedElements();

		void DeleteSnapshot(SnapshotData snapshot, IDatabaseLock dbLock);

		void DeleteWorkingCopy(WorkingCopyData workingCopy, IDatabaseLock dbLock);

		void DeleteSnapshotUsage(SnapshotUsageData snapshotUsage, IDatabaseLock dbLock);

		void UpdateWorkingCopy(WorkingCopyData workingCopy, IDatabaseLock dbLock);

		/// <summary>
		/// WorkingCopy must have correct ID
		/// </summary>
		/// <param name="data"></param>
		void DeleteUSNTrackingData(USNJournalTrackingData data, IDatabaseLock dbLock);

		void UpdateUSNTrackingData(USNJournalTrackingData data, IDatabaseLock dbLock);

		void AddUSNTrackingData(USNJournalTrackingData trackingData, IDatabaseLock dbLock);

		void DeleteDeferredSynchronization(DeferredSynchronizationData deferredSynchronizationData, IDatabaseLock dbLock);

		ICollection<USNJournalTrackingData> GetAllUSNTrackingData();

		ICollection<DeferredSynchronizationData> GetAllDeferredSynchronizations();


		#endregion SnapshotOperations

		#region GetOperations

		/// <summary>
		/// Separate overloads look up by remote path or by local path; a file check and a folder
		/// check on the same path are independent.
		/// </summary>
		bool FileExistsInDatabase(IBardVisualRemotePath remotePath);

		bool FolderExistsInDatabase(IBardVisualRemotePath remotePath);

		bool FileExistsInDatabase(IBardLocalPath localPath);

		bool FolderExistsInDatabase(IBardLocalPath localPath);

		/// <summary>
		/// Spelled as declared; renaming it breaks every implementer and caller.
		/// </summary>
		bool DefferedSynchronizationsExists(IBardVisualRemotePath remotePath);

		ICollection<ISynchronizationRoot> GetTwoWaySynchronizationTasks();

		ICollection<ISynchronizationRoot> GetRootElements();

		/// <summary>
		/// A root is a synchronization task's top element, not any element on the path.
		/// </summary>
		ISynchronizationRoot GetRootNode(IBardVisualRemotePath remotePath);

		ISynchronizationRoot GetRootNode(IBardLocalPath localPath);

		ICollection<ISynchronizationRoot> GetSynchronizationRootChildren(IBardVisualRemotePath root);

		/// <summary>
		/// Returns true if ISynchronizationRoot for <paramref name="localPath"/> exists
		/// </summary>
		/// <param name="localPath"></param>
		/// <param name="root">parameter will return ISynchronizationRoot for <paramref name="localPath"/> or <paramref name="localPath"/> will have no recoreds and root will be null.</param>
		/// <returns></returns>
		bool TryToGetRootNode(IBardLocalPath localPath, out ISynchronizationRoot root);

		/// <summary>
		/// Returns true if ISynchronizationRoot for <paramref name="remotePath"/> exists
		/// </summary>
		/// <param name="remotePath"></param>
		/// <param name="root">parameter will return ISynchronizationRoot for <paramref name="remotePath"/> or <paramref name="remotePath"/> will have no recoreds and root will be null.</param>
		/// <returns></returns>
		bool TryToGetRootNode(IBardVisualRemotePath remotePath, out ISynchronizationRoot root);

		/// <summary>
		/// Substitutes old file path wuth a new one for all rows in all tables.
		/// </summary>
		/// <param name="oldFilePath">Old file path in database.</param>
		/// <param name="newFilePath">New path in database.</param>
		void Reconnect(string oldFilePath, string newFilePath);

		/// <summary>
		/// Updates all remote paths in subtree starting at full_remote_path column in LOCAL_MODIFICATIONS.
		/// Paths updated are both LOCAL_MODIFICATIONS path and the remote_path column in SYNC_FOLDERS and SYNC_FILES.
		/// </summary>
		/// <param name="remotePath"></param>
		/// <param name="newPath"></param>
		void UpdateSubtreeRemotePaths(IBardVisualRemotePath remotePath, IBardVisualRemotePath newPath);

		ISynchronizedFile GetFileData(IBardLocalPath localPath);

		ISynchronizedFile GetFileData(IBardVisualRemotePath remotePath);

		ICollection<ISynchronizedFile> GetAllFilesData(IBardLocalPath localPathToDirectory);

		ICollection<ISynchronizedFile> GetAllFilesData(IBardVisualRemotePath remotePath);

		ISynchronizedFolder GetFolderData(IBardLocalPath localPath);

		ISynchronizedFolder GetFolderData(IBardVisualRemotePath remotePath);


		/// <summary>
		/// Looks a folder up by its remote numeric id rather than by a path.
		/// </summary>
		ISynchronizedFolder GetFolderData(long remoteId);

		ICollection<ISynchronizedFolder> GetAllFoldersData(IBardLocalPath localPathToParentDirectory);

		ICollection<ISynchronizedFolder> GetAllFoldersData(IBardVisualRemotePath remotePath);

		/// <summary>
		/// Finds ISynchronizationRoot that is the parent of a ISynchronizedElement in synchronization database.
		/// Returns null if no ISynchronizationRoot exist that is parent to the ISynchronizedElement or if ISynchronizedElement does not exist in local database.
		/// </summary>
		/// <param name="localPathToElement"></param>
		/// <returns></returns>
		ISynchronizationRoot FindParentRootNode(IBardLocalPath localPathToElement);

		/// <summary>
		/// Finds ISynchronizationRoot that is the parent of a ISynchronizedElement in synchronization database.
		/// Returns null if no ISynchronizationRoot exist that is parent to the ISynchronizedElement or if ISynchronizedElement does not exist in local database.
		/// </summary>
		/// <param name="remotePathToElement"></param>
		/// <returns></returns>
		ISynchronizationRoot FindParentRootNode(IBardVisualRemotePath remotePathToElement);

		ICollection<ISynchronizedFolder> GetAllSynchronizedFolders();


		ISynchronizedElement GetElementData(IBardVisualRemotePath remotePath);

		IBardLocalPath GetLocalPath(IBardVisualRemotePath remotePath);
		
		/// <summary>
		/// Returns true if ISynchronizedElement for <paramref name="remotePath"/> exists. (Equivalent to IsSynchronized(IBardVisualRemotePath remotePath)).
		/// </summary>
		/// <param name="remotePath"></param>
		/// <param name="element"> Returns ISynchronizedElement or null if the element does not exist.</param>
		/// <returns></returns>
		bool TryGetElementData(IBardVisualRemotePath remotePath, out ISynchronizedElement element);

		/// <summary>
		/// Returns true if ISynchronizedElement for <paramref name="localPath"/> exists. (Equivalent to IsSynchronized(IBardLocalPath localPath)).
		/// </summary>
		/// <param name="localPath"></param>
		/// <param name="element">Returns ISynchronizedElement or null if the element does not exist</param>
		/// <returns></returns>
		bool TryGetElementData(IBardLocalPath localPath, out ISynchronizedElement element);

		ISynchronizedElement GetElementData(IBardLocalPath localPath);
		/// <summary>
		/// Returns true if ISynchronizedELement for <paramref name="localPath"/> exists (Equivalent to TryToGetElement(IBardLocalPath localPath, out ISynchronizedElement element)).
		/// </summary>
		/// <param name="localPath"></param>
		/// <returns></returns>
		bool IsSynchronized(IBardLocalPath localPath);

		/// <summary>
		/// Returns true if ISynchronizedELement for <paramref name="remotePath"/> exists (Equivalent to TryToGetElement(IBardVisualRemotePath remotePath, out ISynchronizedElement element)).
		/// </summary>
		/// <param name="remotePath"></param>
		/// <returns></returns>
		bool IsSynchronized(IBardVisualRemotePath remotePath);
		#endregion GetOperations

		#region ModificationOperations

		/// <summary>
		/// A non-root element has no schedule, filter, credentials or VSS settings of its own;
		/// those come from its root.
		/// </summary>
		void AddToSynchronizationAsNonRoot(IBardLocalPath localPath, IBardVisualRemotePath remotePath,
			LocalElementStatus localStatus, LastTransferStatus transferStatus, DateTime modificationTime,
			long? databaseId);

		/// <summary>
		/// Same as the overload above, for a caller that already holds the database lock.
		/// </summary>
		void AddToSynchronizationAsNonRoot(IBardLocalPath localPath, IBardVisualRemotePath remotePath,
			LocalElementStatus localStatus, LastTransferStatus transferStatus, DateTime modificationTime, long? databaseId, IDatabaseLock dbKey);


		/// <summary>
		/// Creates a backup task root; null scheduleId, credentials or databaseId leave those
		/// settings unset.
		/// </summary>
		void AddToSynchronizationAsRoot(IBardLocalPath localPath, IBardVisualRemotePath remotePath,
			IFSInfo localInfo, RemoteFileDescription remoteFileDescription,
			bool forceVSS, LastTransferStatus transferStatus, DateTime modificationTime,
			long? databaseId, long? scheduleId, int? credentials, bool twoWaySync);

		/// <summary>
		/// Same as the overload above, for a caller that already holds the database lock.
		/// </summary>
		void AddToSynchronizationAsRoot(IBardLocalPath localPath, IBardVisualRemotePath remotePath,
			IFSInfo localInfo, RemoteFileDescription remoteFileDescription,
			bool forceVSS, LastTransferStatus transferStatus, DateTime modificationTime,
			long? databaseId, long? scheduleId, int? credentials, bool twoWaySync, IDatabaseLock dbKey);

		/// <summary>
		/// Switches an element recorded as Ignored back to Synchronized instead of adding a second
		/// record.
		/// </summary>
		void TurnOnSynchronizationOnIgnoredElement(IBardLocalPath path, IBardVisualRemotePath remotePath, LastTransferStatus transferStatus, DateTime modificationTime);

		/// <summary>
		/// Each overload pair takes a local or a remote path; the dbKey variant is for callers
		/// already inside a lock.
		/// </summary>
		void RemoveFromSynchronization(IBardLocalPath localPath);
		void RemoveFromSynchronization(IBardLocalPath localPath, IDatabaseLock dbKey);
		void RemoveFromSynchronization(IBardVisualRemotePath remotePath);
		void RemoveFromSynchronization(IBardVisualRemotePath remotePath, IDatabaseLock dbKey);

		/// <summary>
		/// Moves the records under localPath so that they point at newRemotePath.
		/// </summary>
		void MoveSynchronizedFiles(IBardLocalPath localPath, IBardVisualRemotePath newRemotePath);
		void MoveSynchronizedFiles(IBardLocalPath localPath, IBardVisualRemotePath newRemotePath, IDatabaseLock dbKey);

		void MoveSynchronizedFiles(IBardVisualRemotePath sourceRemotePath, IBardVisualRemotePath newRemotePath);
		void MoveSynchronizedFiles(IBardVisualRemotePath sourceRemotePath, IBardVisualRemotePath newRemotePath, IDatabaseLock dbKey);

		void UpdateModificationDate(IBardLocalPath localPath, DateTime date);
		void UpdateModificationDate(IBardLocalPath localPath, DateTime date, IDatabaseLock dbKey);

		void UpdateModificationDate(IBardVisualRemotePath remotePath, DateTime date);
		void UpdateModificationDate(IBardVisualRemotePath remotePath, DateTime date, IDatabaseLock dbKey);

		void UpdateRevision(IBardLocalPath localPath, long revision);
		void UpdateRevision(IBardLocalPath localPath, long revision, IDatabaseLock dbKey);

		void UpdateRevision(IBardVisualRemotePath remotePath, long revision);
		void UpdateRevision(IBardVisualRemotePath remotePath, long revision, IDatabaseLock dbKey);

		void UpdateDatabaseId(IBardLocalPath localPath, long? dbId);
		void UpdateDatabaseId(IBardLocalPath localPath, long? dbId, IDatabaseLock dbKey);

		void UpdateDatabaseId(IBardVisualRemotePath remotePath, long? dbId);
		void UpdateDatabaseId(IBardVisualRemotePath remotePath, long? dbId, IDatabaseLock dbKey);

		void UpdateCompression(ISynchronizationRoot task, bool compression, IDatabaseLock dbLock);

		void UpdateForceVSS(ISynchronizationRoot task, bool forceVSS, IDatabaseLock dbLock);
		void UpdateTaskDatabaseID(ISynchronizationRoot task, long? databaseID, IDatabaseLock dbLock);

		/// <summary>
		/// The parameter is named localPath but is a remote path type; the element is found by its
		/// remote path.
		/// </summary>
		void UpdateTransferStatus(IBardVisualRemotePath localPath, LastTransferStatus transferStatus, IDatabaseLock dbLock);

		void DeleteElement(IBardLocalPath path);
		void DeleteElement(IBardLocalPath path, IDatabaseLock dbKey);
		void DeleteElement(IBardVisualRemotePath path);
		void DeleteElement(IBardVisualRemotePath path, IDatabaseLock dbKey);

		void DeleteFilter(FilterData filterToDelete, IDatabaseLock dbKey);


		void AddOrUpdateSchedule(Schedule schedule, IDatabaseLock dbKey);

		void DeleteSchedule(long scheduleId, IDatabaseLock dbKey);

		/// <summary>
		/// The Polish message marks this overload for migration use only; new code uses the
		/// id-based overload.
		/// </summary>
		[Obsolete("Tylko do migracji")]
		void DeleteSchedule(BaseScheduleData scheduleToDelete, IDatabaseLock dbKey);

		/// <summary>
		/// Renaming synchronized files changes both the remote and the local path, while
		/// unsynchronized ones change only the remote path.
		/// </summary>
		void RenameSynchronizedFiles(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath, IBardLocalPath newLocalPath);

		void RenameUnsynchronizedFiles(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath);

		bool IsIgnored(IBardLocalPath localPath);

		#endregion __ModificationOperations

		/// <summary>
		/// Sets every element below the given remote path to a minimal modification date.
		/// </summary>
		void SetMinimalModificationDateForSubtree(IBardVisualRemotePath iBardVisualRemotePath, IDatabaseLock dbLock);
		
		IFileFilter GetDefaultFilter();

		ICollection<ISynchronizedElement> GetAllElementBelow(IBardVisualRemotePath iBardVisualRemotePath);
		/// <summary>
		/// Loads the whole subtree once so repeated lookups skip the database; dontCacheElements
		/// limits what is held in memory.
		/// </summary>
		IElementsCache GetAllElementBelowCached(IBardVisualRemotePath remotePath, bool dontCacheElements = false);

		string GetScheduleName(long scheduleId);

		/// <summary>
		/// A schedule can own several triggers, and each trigger belongs to exactly one schedule.
		/// </summary>
		long GetScheduleIdByTriggerId(long triggerId);

		long[] GetTriggerIdsForSchedule(long scheduleId);

		void DeleteTrigger(long triggerId, IDatabaseLock dbKey);


		IScheduleDescriptor[] GetSchedulesDescriptors();

		bool TriggerExists(long triggerId);
		IScheduleDescriptor GetScheduleDescriptor(long scheduleId);
		Trigger GetTriggerById(long triggerId);
		Schedule GetSchedule(long scheduleId);

		ICollection<CredentialsData> GetAllCredentials();
		void InsertCredentials(CredentialsData cred, IDatabaseLock l);
		void DeleteCredentialsById(CredentialsData cred, IDatabaseLock l);
		void UpdateCredentials(CredentialsData data, IDatabaseLock l);
		/// <summary>
		/// A null credentialsID detaches credentials from the root.
		/// </summary>
		void UpdateCredentialsId(ISynchronizationRoot root, int? credentialsID, IDatabaseLock l);

		/// <summary>
		/// Only a local-path overload exists; it takes no lock parameter.
		/// </summary>
		void UpdateHashsum(IBardLocalPath localPath, string hashsum);
	}
}
