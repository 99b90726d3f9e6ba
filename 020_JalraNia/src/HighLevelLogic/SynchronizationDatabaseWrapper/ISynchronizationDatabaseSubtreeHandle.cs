/*
 * A disposable handle on one remote path's subtree in the synchronization database. Through it the
 * subtree is created from local and remote file information, moved or renamed onto another handle,
 * deleted if it exists, or restored to a local path under a synchronization root.
 */
using System;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.RemoteCommunication;

namespace JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper
{
    public interface ISynchronizationDatabaseSubtreeHandle : IDisposable
    {
        void MoveTo( ISynchronizationDatabaseSubtreeHandle newSubtree );

        /// <summary>
        /// Use in special circumstances, when we are sure, that we can move element cross-database.
        /// </summary>
        void MoveToWithoutTargetLock( IBardVisualRemotePath remotePath );
        void DeleteIfExists();
        /// <summary>
        /// databaseID, scheduleId and credentialsId are nullable, so a caller may pass no value for
        /// each; twoWaySync defaults to false.
        /// </summary>
        void Create(IBardLocalPath localPath, IFSInfo localInfo, RemoteFileDescription remoteFileDescription, bool forceVSS, long? databaseID, long? scheduleId, int? credentialsId, bool twoWaySync = false);
        IBardVisualRemotePath RemotePath { get; }
        void RenameTo( ISynchronizationDatabaseSubtreeHandle targetSubtree );
        /// <summary>
        /// This RenameTo overload also takes the local path to use with the target subtree.
        /// </summary>
        void RenameTo( ISynchronizationDatabaseSubtreeHandle targetSubtree, IBardLocalPath localPath );
        void RestoreSynchronizationTo(IBardLocalPath localPath, ISynchronizationRoot root);
    }
}
