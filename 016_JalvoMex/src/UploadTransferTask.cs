/*
 * Upload task rebuilt from a stored upload recovery record. The constructor lists the local path
 * in FsTree as the copy source. For a commit-conflicted record it also adds that record's
 * temporary and new paths as context entries. ExecuteTransfer either finishes the conflicted
 * commit through the record or re-uploads the file into the bound group.
 */
using System;
using JalvoMex.CrashRecovery;
using Utils;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using ICommitConflictedRecoveryInfo = JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore.ICommitConflictedTransferTaskRecoveryInfo;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;
using UsnJorunalReader.Exceptions;
using JalvoMex.ObserversCommon;

internal sealed class UploadTransferTask : RecoverableTransferTask<IUploadTransferTaskRecoveryInfo>
{
    readonly IBardVisualRemotePath uploadRemotePath;
    readonly IBardLocalPath uploadLocalPath;
    readonly IBardLocalPath tmpPath;
    readonly IBardLocalPath newPath;

    public UploadTransferTask(IBardLocalPath localPath, IBardVisualRemotePath remotePath, IUploadTransferTaskRecoveryInfo recoveryInfo, ICrashRecoveryInfoHandle handle, PathCache<SyncJob> registry, ICrashRecoveryManager recoveryManager, SynchronizationProcessRecoveryInfoFactory recoveryInfoFactory, IUploadTasksStatistics statistics, ISynchronizationDatabase database, SyncEventSink context, SmartTraceHandle traceHandle)
        : base(registry, recoveryInfo, handle, recoveryManager, recoveryInfoFactory, statistics, recoveryInfo.GetGuiContextOrReturnInteractive(), context, traceHandle)
    {
        uploadRemotePath = remotePath;
        uploadLocalPath = localPath;
        FsTree = new QuickFSTree();
        // GetLocalPath returns the path the base resolved from the recovery record, not the
        // localPath argument, which is kept separately for re-uploading.
        FsTree.AddRootedPath(GetLocalPath(), QuickTreeAction.CopyFrom, null);

        var renameable = recoveryInfo as ICommitConflictedRecoveryInfo;
        if (renameable != null)
        {
            tmpPath = renameable.TmpPath;
            if (tmpPath != null)
                FsTree.AddRootedPath(tmpPath, QuickTreeAction.AddToFileContextInfo, null);

            newPath = renameable.NewPath;
            if (newPath != null)
                FsTree.AddRootedPath(newPath, QuickTreeAction.AddToFileContextInfo, null);
        }
    }

    /// <summary>
    /// Empty, because the task always starts from an existing record, so there is nothing to
    /// register.
    /// </summary>
    public override void RegisterRecovery()
    { }

    /// <summary>
    /// Updates the existing record in place and returns the same object, storing the bound group's
    /// id or Guid.Empty when unbound. ReplaceRecoveryInfo therefore registers this same record
    /// again and removes the old handle.
    /// </summary>
    protected override IUploadTransferTaskRecoveryInfo CreateRecoveryInfo()
    {
        if (GetTransferGroup() == null)
            RecoveryInfo.TransferGroup = Guid.Empty;
        else
            RecoveryInfo.TransferGroup = GetTransferGroup().TransferGroupId;
        return RecoveryInfo;
    }

    public override TransferOutcome ExecuteTransfer(ITransferToken token)
    {
        var conflictedInfo = RecoveryInfo as ICommitConflictedRecoveryInfo;
        if (conflictedInfo != null)
            conflictedInfo.RecoverFinally(RecoveryHandle);
        else
            Context.ReuploadFile(uploadLocalPath, uploadRemotePath, Registry.FindClosestEntry(uploadLocalPath), token, GetTransferGroup());

        // Any run that does not throw counts as succeeded.
        return TransferOutcome.Succeeded;
    }

    /// <summary>
    /// Because this is always true, ShouldAbort is false. Run then transfers only on a first run
    /// that did not follow recovery and postpones every other run.
    /// </summary>
    public override bool CanContinue()
    { return true; }

    /// <summary>
    /// Only another upload whose local path compares equal with == counts as the same target; any
    /// other task type gives false.
    /// </summary>
    public override bool IsSameTarget(FileTransferTask other)
    {
        var otherUpload = other as UploadTransferTask;
        return otherUpload == null ? false : otherUpload.GetLocalPath() == GetLocalPath();
    }

    public override void SetFsTree(IQuickFSTree tree)
    { }
}
