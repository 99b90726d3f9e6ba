/*
 * Uploads one local file and keeps the local synchronization database revisions in step with the
 * server. New files go through a plain add action. Overwrites use an overwrite action when the
 * file was written with protocol 12, and otherwise a commit action built from the stored revision
 * or an MD5 of the file. If the commit conflicts, the task records the new path, swaps its
 * crash-recovery info and hides the conflict files from the synchronization manager until the
 * conflict is resolved. After the upload, UpdateDatabaseInfoLocked uses the commit result, or a
 * fresh server read of the parent, to advance the stored revisions.
 */
using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.RSync;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using Utils;
using JalraNia.HighLevelLogic;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.RemoteCommunication;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using JalraNia.RemoteCommunication.Actions.Upload;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.CrashRecovery;
using RalvoRix;
using RalvoRix.Paths;
using LorvaRex;
using LorvaRex.TransferTasks;
using LorvaRex.TransferTasksResore;

sealed class OverwriteAwareUploadTask : BaseUploadTransferTask
{
    private readonly IActionsAbstractFactory actionsFactory;
    private readonly ISynchronizationManager _synchronizationManager;
    public OverwriteAwareUploadTask(IFSInfo localElement,
                                   IBardVisualRemotePath remotePathToParent,
                                   string remoteFileName,
                                   TransferAction asyncAction,
                                   IUploadOverwriteDecisionProvider userQueriesDecisionProvider,
                                   IInternetConnectionChronServant internetConnectionChronServant,
                                   ISimplifiedUserQueriesFacade userQueriesFacade,
                                   ISynchronizationDatabase synchronizationDatabase,
                                   IGuiDispatcher guiDispatcher,
                                   ISynchronizationDatabaseHandlesManager dtabaseHandlesManager,
                                   ITransferToken token, int chunkSize,
                                   RemoteFileDescription remoteFileDescription,
                                   bool forceVSS, ITransferGroup transferGroup, IUploadTasksStatistics statistics, ILoggedUserContext loggedUserContext, IActionsAbstractFactory actionsFactory, ISynchronizationManager _synchronizationManager) : base(localElement, remotePathToParent, remoteFileName, asyncAction, userQueriesDecisionProvider, internetConnectionChronServant, userQueriesFacade, synchronizationDatabase, guiDispatcher, dtabaseHandlesManager, token, chunkSize, remoteFileDescription, forceVSS, transferGroup, statistics, loggedUserContext)
    {
        this.actionsFactory = actionsFactory;
        this._synchronizationManager = _synchronizationManager;
    }

    private ICommitAction commitAction;
    /// <summary>
    /// A single MD5 instance is shared by every task, so each use of it is serialized by locking on
    /// it.
    /// </summary>
    private static readonly System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

    /// <summary>
    /// Overwriting is always allowed here; no user query is made.
    /// </summary>
    protected override bool CheckOverwrite(IFSInfo localElement, IFileSystemElement remoteElement)
    {
        return true;
    }

    protected override void AddDatabaseInfoLocked(IFSInfo localElement, IUploadRemoteAction action, bool wasWrittenWithProtocol12, IDatabaseLock databaseLock)
    {
        //do nothing
    }

    /// <summary>
    /// Extra revision bookkeeping runs only for protocol-12 uploads. The original path is recorded
    /// first when a commit conflict happened, so it exists in the database before UpdateCommit may
    /// write its revision.
    /// </summary>
    protected override void UpdateDatabaseInfoLocked(IFSInfo localElement, IUploadRemoteAction action, bool wasWrittenWithProtocol12, ISynchronizedElement elementFromDatabase, IDatabaseLock databaseLock)
    {
        base.UpdateDatabaseInfoLocked(localElement, action, wasWrittenWithProtocol12, elementFromDatabase, databaseLock);

        if (wasWrittenWithProtocol12)
        {
            if (conflictedOriginal)
            {
                AddOriginalPathToSynchronization(databaseLock);
            }
            UpdateCommit(databaseLock);
        }
    }

    /// <summary>
    /// Two cases. With no commit action, a file that did not exist before gets revision 1, and the
    /// parent is re-read from the server. With a commit action, the commit's revisions are stored
    /// directly.
    /// </summary>
    private void UpdateCommit(IDatabaseLock databaseLock)
    {
        if (commitAction == null)
        {
            if (!_wasExisting)
            {
                SynchronizationDatabase.UpdateRevision(LocalPath, 1);
            }

            if (SynchronizationDatabase.FolderExistsInDatabase(RemotePathToParent))
            {
                var parentDb = SynchronizationDatabase.GetElementData(RemotePathToParent);
                // The server is asked only if the stored parent revision is still the one seen
                // before the upload.
                if (parentDb.Revision == ParentRevisionBefore)
                {
                    using (var parentHandle = _userQueriesFacade.ObtainFileSystemHandle(RemotePathToParent))
                    {
                        var refreshedParent = parentHandle.GetElement(RefreshPriority.Immediate);
                        // Only a step of exactly one is taken as this upload's own change. For
                        // example, with ParentRevisionBefore 5, a server value of 6 is stored, but
                        // 7 is left alone because another change also happened.
                        if (refreshedParent.Revision == ParentRevisionBefore + 1)
                        {
                            SynchronizationDatabase.UpdateRevision(RemotePathToParent, refreshedParent.Revision, databaseLock);
                        }
                    }
                }
            }
        }
        else
        {
            // After a conflict, the commit produced a file under NewPath, and that entry gets the
            // revision instead of LocalPath.
            IBardLocalPath fileToBeUpdated = conflictedOriginal ? commitAction.NewPath : LocalPath;

            SynchronizationDatabase.UpdateRevision(fileToBeUpdated, commitAction.Revision, databaseLock);

            if (SynchronizationDatabase.FolderExistsInDatabase(RemotePathToParent))
            {
                var parentDb = SynchronizationDatabase.GetElementData(RemotePathToParent);
                // Takes the server's parent revision only if the database still holds the value
                // the commit expected, so newer data is never overwritten, and not after a conflict:
                // the other edit of the original, which a remote pass may have left to this commit,
                // still has to come down.
                if (!conflictedOriginal && parentDb.Revision == commitAction.PreviousParentRevision)
                {
                    SynchronizationDatabase.UpdateRevision(RemotePathToParent, commitAction.ParentRevision, databaseLock);
                }
            }
        }
    }

    /// <summary>
    /// The remote name comes from RemotePath, not localElement, and the working copy is taken at
    /// the current time.
    /// </summary>
    protected override IUploadRemoteAction CreateAddNewElementUploadAction(long parentId, IFSInfo localElement, bool wasWrittenWithProtocol12)
    {
        return actionsFactory
            .CreateAddRegularFileRemoteAction(parentId,
                                              RemotePath.GetFileName(),
                                              localElement.LastWriteTime,
                                              (byte)RalvoRix.Extensions.FileAttributesToSbyte(localElement.Attributes),//conversion
                                              wasWrittenWithProtocol12,
                                              TransferGroup.SourceConnection.GetMimeType(LocalPath),
                                              ObtainWorkingCopy(wasWrittenWithProtocol12, LocalPath, Token, TransferGroup.SourceConnection, DateTime.Now),
                                              RemoteFileDescription);
    }

    protected override IUploadRemoteAction CreateOverwriteUploadAction(IFileSystemElement remoteElement, IFSInfo localElement, bool wasWrittenWithProtocol12)
    {
        // Recorded here so the commit action and any later conflict recovery use the same
        // modification time.
        LastModificationTime = _localElement.LastWriteTime;

        // Protocol-12 writes return a plain overwrite action and leave commitAction unset.
        if (wasWrittenWithProtocol12)
        {
            return actionsFactory
                .CreateOverwriteFileRemoteAction(remoteElement.DatabaseId.Value,
                                                 localElement.LastWriteTime,
                                                 (byte)RalvoRix.Extensions.FileAttributesToSbyte(localElement.Attributes),//conversion
                                                 wasWrittenWithProtocol12,
                                                 TransferGroup.SourceConnection.GetMimeType(LocalPath),
                                                 ObtainWorkingCopy(wasWrittenWithProtocol12, LocalPath, Token, TransferGroup.SourceConnection, DateTime.Now),
                                                 RemoteFileDescription);
            
        }

        ISynchronizedElement db;
        byte[] hash = new byte[0];
        long oldRev;

        bool hasElement = SynchronizationDatabase.TryGetElementData(_localElement.LocalPath, out db);
        
        // With no stored entry, or revision 0, the commit sends old revision 0 plus an MD5 of the
        // whole file. Otherwise it sends the stored revision and an empty hash.
        if (!hasElement || db.Revision == 0)
        {
            oldRev = 0;

            using (var fileReadStream = System.IO.File.OpenRead(_localElement.LocalPath.FullPath))
            {
                lock (md5)
                {
                    hash = md5.ComputeHash(fileReadStream);
                }
            }
        }
        else
        {
            oldRev = db.Revision;
        }

        commitAction = actionsFactory.CreateCommitAction(remoteElement.DatabaseId.Value, _localElement.LocalPath, oldRev, LastModificationTime, hash);
        // Both handlers capture this task. The resolve handler undoes the ignores that
        // OnCommitActionConflicted sets up.
        commitAction.Conflicted += OnCommitActionConflicted;
        commitAction.ConflictResolved += (s, e) =>
            {
                _synchronizationManager.StopIgnoringFile(commitAction.TmpPath);
                _synchronizationManager.StopIgnoringFile(commitAction.NewPath);
            };

        return commitAction;
    }

    /// <summary>
    /// Marks the conflict, builds recovery info for the new path and temp path under the same
    /// remote parent, and stops the synchronization manager from picking up either file while the
    /// conflict is open.
    /// </summary>
    private void OnCommitActionConflicted(object sender, EventArgs e)
    {
        conflictedOriginal = true;

        var remotePath = RemotePathToParent.Combine(commitAction.NewPath.GetFileName());

        var commitRecoveryInfo = new CommitConflictRecoveryInfo(this, commitAction.NewPath, commitAction.TmpPath, remotePath, LastModificationTime, ForceVSS);

        ReplaceRecoveryInfo(commitRecoveryInfo);

        _synchronizationManager.StartIgnoringFile(commitAction.NewPath);
        _synchronizationManager.StartIgnoringFile(commitAction.TmpPath);
    }

    private bool conflictedOriginal;
    private void AddOriginalPathToSynchronization(IDatabaseLock databaseLock)
    {
        IBardLocalPath newPath = commitAction.NewPath;
        IFSInfo info = TransferGroup.SourceConnection.GetInfo(newPath);
        // The copy is added with revision 0 under the remote parent, keyed by its own file name.
        SynchronizationDatabase.AddToSynchronizationAsNonRoot(newPath, RemotePathToParent.Combine(newPath.GetFileName()), info.Status, 0, info.LastWriteTime, null, databaseLock);
    }

    public override ICrashRecoveryInfo CreateNewRecoveryInfo()
    {
        return new CommitTransferTaskRecoveryInfo(this, TransferGroup.TransferGroupId, ForceVSS);
    }

    /// <summary>
    /// A locked local file makes the task give up rather than wait and retry.
    /// </summary>
    protected override bool ShouldRetryTransferOnFileLocked
    {
        get { return false; }
    }
}
