using JalraNia.DataElements;
using System;
using System.Collections.Generic;

namespace LorvaRex.SourceAccess.VSS.CopyDescriptors
    {
    #region Delegates
    /// <summary>
    /// unifying interface for anonymous functions, locking 
    /// </summary>
    /// <typeparam name="T">Return type</typeparam>
    /// <returns></returns>
    public delegate T ExclusiveOnStorageOrCacheAction<T>();

    /// <summary>
    /// unifying interface for anonymous functions, locking 
    /// </summary>
    public delegate void ExclusiveOnStorageOrCacheVoidAction();

    #endregion

    /// <summary>
    /// Database interface for shadow copies cache
    /// <para>Cache contains VSS objects currently used by processes: working copies, transfer groups and background synchronization. Database creates and accesses XML-file represenatation of cache</para>
    /// </summary>
    public interface IDescriptionsStorage
        {
        
        #region Cache-related methods

        /// <summary>
        /// USELESS AT THE MOMENT
        /// <para>Lock cache file to evade simultaneous accsess from different processes and perform an action</para>
        /// <para> Return any value getting from the action</para>
        /// </summary>
        /// <typeparam name="T"> Return type</typeparam>
        /// <param name="action"> Delegate to perform under lock</param>
        /// <exception cref="ObjectDisposedException">Ignore this exception</exception>
        T ExclusivelyForStorageOrCache<T>(ExclusiveOnStorageOrCacheAction<T> action);

        /// <summary>
        /// USELESS AT THE MOMENT
        /// <para>Lock cache file to evade simultaneous accsess from different processes and perform an action</para>
        /// </summary>
        /// <param name="action"> Delegate to perform under lock</param>
        /// <exception cref="ObjectDisposedException">Ignore this exception</exception>
        void ExclusivelyForStorageOrCacheVoid(ExclusiveOnStorageOrCacheVoidAction action);
        #endregion

        #region Storage elements management

        /// <summary>
        /// Add description of snapshot to the cache
        /// </summary>
        /// <param name="description"> SnapshotData object to add</param>
        void AddSnapshot(SnapshotData description);

        /// <summary>
        /// Add description of snapshot usage to the cache
        /// </summary>
        /// <param name="usageData"> SnapshotUsageData object to add</param>
        void AddSnapshotUsage(SnapshotUsageData usageData);

        /// <summary>
        /// Remove description of working copy from the cache
        /// </summary>
        /// <param name="workingCopyId"> workingCopyId to remove</param>
        void DeleteWorkingCopyDescriptionByGuid(Guid workingCopyId);

        /// <summary>
        /// Remove description of snapshot from the cache
        /// </summary>
        /// <param name="guid">SnapshotData guid to remove</param>
        void DeleteSnapshotAndItsUsagesByGuid(Guid guid);

        /// <summary>
        /// Remove snapshot usage represntation from the cache by the corresponding transfer group guid
        /// </summary>
        /// <param name="transferGroupGuid"></param>
        void DeleteSnapshotUsageByGroupGuid(Guid transferGroupGuid);

        /// <summary>
        /// Get WorkingCopyData object by its guid
        /// </summary>
        /// <param name="workingCopyId">description guid</param>
        /// <returns>
        /// WorkingCopyData object term of given guid
        /// <para> [null] if there is no working copy description with such guid</para>
        /// </returns>
        WorkingCopyData GetWorkingCopyDescriptionByGuid(Guid workingCopyId);

        /// <summary>
        /// Get SnapshotData object by its guid
        /// </summary>
        /// <param name="guid">description guid</param>
        /// <returns>
        /// SnapshotData object term of given guid
        /// <para> [null] if there is no snapshot description with such guid</para>
        /// </returns>
        SnapshotData GetSnapshotByGuid(Guid guid);

        /// <summary>
        /// Get guid of SnapshotData object by guid of transfer group
        /// </summary>
        /// <param name="transferGroup"> tansfert grtoup guid</param>
        /// <returns>
        /// guid of assigned snapshot data
        /// <para>[default(guid)] if there is transfer group with such guid or it does not contain snapshot usage data</para>
        /// </returns>
        Guid GetSnapshotUsedByGroup(Guid transferGroup);

        /// <summary>
        /// Get all transfer groups which use snapshot with given guid
        /// </summary>
        /// <param name="snapshotId"> guid of snapshot</param>
        /// <returns>
        ///  List of guids of transfer groups using snapshot with given guid
        /// <para> [empty] if there is no snapshot description with such guid or no groups using it</para>
        /// </returns>
        ICollection<Guid> GetTransferGroupsForSnapshot(Guid snapshotId);

        /// <summary>
        /// Gets guids of all working copy descriptions
        /// </summary>
        /// <returns></returns>
        ICollection<Guid> GetWorkingCopies();

        /// <summary>
        /// Gets guids of all auto-generated snapshots
        /// </summary>
        /// <returns></returns>
        ICollection<Guid> GetSnapshots();

        /// <summary>
        /// Gets guids of all transfer groups
        /// </summary>
        /// <returns></returns>
        ICollection<Guid> GetSnapshotUsages();

        /// <summary>
        /// Updates the working copy description. Method updates working copy elements depending on working copy description type
        /// </summary>
        /// <param name="workingCopy"> Working copy to be updated</param>
        void UpdateWorkingCopy(WorkingCopyData workingCopy);
        #endregion
        }
    }
