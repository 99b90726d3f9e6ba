/*
 * Keeps what is needed to finish an interrupted commit conflict after a crash: the original local
 * and remote paths, a new local path, a temporary path, the new remote path and the local file's
 * modification time before the commit. Initialize must supply the recovery configuration and
 * synchronization manager before either recovery method runs, because those fields are not
 * serialized. Recover only hands the record to the synchronization manager and keeps it stored.
 * RecoverFinally checks the element at the new remote path. If it is damaged, it removes it
 * remotely, deletes both local copies and starts over; otherwise it finishes moving the temporary
 * file into the new path and registers that path for synchronization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Remove;
using JalraNia.RemoteCommunication.Actions.Upload;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication.RSync;
using IBardCrashRecovery;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace LorvaRex.TransferTasksResore
{
    /// <summary>
    /// The attribute enlists the record in both the Immediately and the Finally recovery cycles.
    /// </summary>
    [Serializable]
    
    [CrashRecoveryCycleAttribute(RecoveryCycleTypes=CrashRecoveryCycleType.Immediately | CrashRecoveryCycleType.Finally)]
	public class CommitConflictRecoveryInfo : ICommitConflictedTransferTaskRecoveryInfo
	{
        /// <summary>
        /// Remote location checked in RecoverFinally and linked to NewPath when it is added to the
        /// synchronization database.
        /// </summary>
        IBardVisualRemotePath _newRemotePath;
        bool _encryption;
        bool _forceVSS;
        bool _compressPackages;
        /// <summary>
        /// Compared in SafeUpdateLWT with the local file's current write time.
        /// </summary>
        DateTime _originalModificationTime;

		public CommitConflictRecoveryInfo(IUploadTransferTask task, IBardLocalPath newPath, IBardLocalPath tmpPath,
            IBardVisualRemotePath newRemotePath, DateTime originalModificationTime, bool forceVSS)
		{
			LocalPath = task.LocalPath;
            RemotePath= task.RemotePath;
            NewPath = newPath;
			TmpPath = tmpPath;						
			Action = task.Action;
            GuiContext = task.GuiContext;

            // Only the group's id is stored, not the group object.
            TransferGroup = task.TransferGroup.TransferGroupId;

            _newRemotePath = newRemotePath;
            _originalModificationTime = originalModificationTime;
            _encryption = task.RemoteFileDescription.IsEncrypted;
            _compressPackages = task.RemoteFileDescription.CompressPackages;
            _forceVSS = forceVSS;
        }

        public Guid TransferGroup { get; set; }
        /// <summary>
        /// Non-serialized, so both are null after deserialization until Initialize sets them.
        /// </summary>
        [NonSerialized]
        ISynchronizationManager _bgSyncMan;
        [NonSerialized]
        IBardRecoveryConfiguration _recoveryConfiguration = null;
        
        /// <summary>
        /// Local file path
        /// </summary>
        public IBardLocalPath LocalPath { get; private set; }

        /// <summary>
        /// Remote file path
        /// </summary>
        public IBardVisualRemotePath RemotePath { get; private set; }

        /// <summary>
        /// Action (Upload or uploadAfterAlike)
        /// </summary>
        public TransferAction Action { get; private set; }

        /// <summary>
        /// Gui Context
        /// </summary>
        public GuiProviderContext GuiContext { get; private set; }
               

        /// <summary>
        /// AlikenessCommit2Conflict 
        /// </summary>
        public IBardLocalPath NewPath { get; private set; }

        public IBardLocalPath TmpPath { get; private set; }

               
        public void Initialize(IBardRecoveryConfiguration configuration, ISynchronizationManager syncManager)
        {         
            _recoveryConfiguration = configuration;
            _bgSyncMan = syncManager;
        }

        /// <summary>
        /// Everything is skipped when no file system handle exists for the new remote path; the
        /// handle is disposed when the block ends.
        /// </summary>
        public void RecoverFinally(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            FileInfo tmpPathInfo = null;
            FileInfo newPathInfo = null;
            using (IFileSystemHandle fsElementHandle = _recoveryConfiguration.UserQueriesFacade.GetFileSystemHandle(_newRemotePath))
            {
                if (fsElementHandle != null)
                {
                    tmpPathInfo = new FileInfo(TmpPath.FullPath);
                    newPathInfo = new FileInfo(NewPath.FullPath);

                    IFileSystemElement element = fsElementHandle.GetElement();
                    IElementDescriptor elementDescriptor = element.GetDescriptor();
                    // A damaged element is removed by its database id, and a missing id becomes 0
                    // through GetValueOrDefault.
                    if (elementDescriptor.IsDamaged)
                    {
                        var removeAction = 
                            _recoveryConfiguration.ActionsAbstractFactory.CreateRemoveAction(
                            new List<long>() { element.DatabaseId.GetValueOrDefault() });

                        // The remove runs in a single-action session with no timeout, disposed
                        // right after the call.
                        using (IRemoteActionSession recoveryActionsSession = _recoveryConfiguration.RsyncConnector.CreateNoTimeoutSingleActionSession())
                            recoveryActionsSession.PerformAction(removeAction);
                        
                        // Both local copies are deleted so the retry below does not meet files
                        // left from the failed attempt.
                        TryDelete(tmpPathInfo);
                        TryDelete(newPathInfo);

                        // restore from begin
                        _bgSyncMan.TryRecover(this, crashRecoveryHandle);
                    }
                    else
                    {
                        // A temporary file still present means the move into NewPath never
                        // happened. It is used only if its size matches the remote element: remote
                        // 4096 bytes and temporary 4096 moves it, while a 1000-byte file is left
                        // in place and nothing else is done.
                        if (tmpPathInfo.Exists)
                        {
                            if (elementDescriptor.FileSize == tmpPathInfo.Length)
                            {
                                // FileInfo.MoveTo throws if the destination exists, so any earlier
                                // new file is removed first.
                                TryDelete(newPathInfo);

                                tmpPathInfo.MoveTo(NewPath.FullPath);
                                MoveNewToSync();
                                SafeUpdateLWT();
                            }
                        }
                        else if (newPathInfo.Exists)
                        {
                            // The move already happened, so the new path is registered only when
                            // the database lacks it, which lets this branch run again without
                            // adding it twice.
                            if (!_recoveryConfiguration.SynchronizationDatabase.FileExistsInDatabase(NewPath))
                                MoveNewToSync();

                            SafeUpdateLWT();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Throws unless Initialize has run; it returns KeepContext rather than removing the
        /// record.
        /// </summary>
        public BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            if (_recoveryConfiguration == null)
                throw new NullReferenceException("_recoveryConfiguration");

            if (_bgSyncMan == null)
                throw new NullReferenceException("_recoveryConfiguration");

            _bgSyncMan.TryRecover(this, crashRecoveryHandle);
            return BehaviourAfterRecovery.KeepContext;
        }

        private void MoveNewToSync()
        {
            // Reads the status and last write time of the new local file for its database entry.
            IFSInfo newPathInfo = _recoveryConfiguration.AccessManager.CreateConnection(NewPath).GetInfo(NewPath);

            // Registered as a non-root entry linked to the new remote path, with an undefined last
            // transfer status.
            _recoveryConfiguration.SynchronizationDatabase.AddToSynchronizationAsNonRoot(NewPath, _newRemotePath, 
                newPathInfo.Status, LastTransferStatus.Undefined, newPathInfo.LastWriteTime, null);

            // The new entry starts at revision 1.
            _recoveryConfiguration.SynchronizationDatabase.UpdateRevision(NewPath,1);
        }

        /// <summary>
        /// Writes the stored modification date only if the local file is unchanged since the commit
        /// began: an original of 10:00 and a current time of 10:05 skips the update.
        /// </summary>
        private void SafeUpdateLWT()
        {
            DateTime current = new FileInfo(LocalPath.FullPath).LastWriteTime;
            if (current == _originalModificationTime)
                _recoveryConfiguration.SynchronizationDatabase.UpdateModificationDate(LocalPath, _originalModificationTime);
        }

        /// <summary>
        /// Does nothing when the file is absent.
        /// </summary>
        private void TryDelete(FileInfo fileInfo)
        {
            if (fileInfo.Exists)
                fileInfo.Delete();            
        }

        public override string ToString()
        {
            return string.Format("Recovery for {0}=>{1} commit tmpPath:{2} remotePath:{3}",LocalPath, NewPath,TmpPath,_newRemotePath);
        }
        
        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion
    }
}
