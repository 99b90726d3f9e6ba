using System;
using JalvoMex.CrashRecovery;
using Utils;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using renameonce = JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore.ICommitConflictedTransferTaskRecoveryInfo;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;
using UsnJorunalReader.Exceptions;
using JalvoMex.ObserversCommon;

/// <summary>
/// Upload task restored from a crash record; it reuses that record instead of creating a new one.
/// </summary>
internal sealed class UploadTransferTask : RecoverableTransferTask<IUploadTransferTaskRecoveryInfo>
{
    readonly IBardVisualRemotePath guidpath;
    readonly IBardLocalPath общийкорень;
    readonly IBardLocalPath временныйпутьсрезTmpPathForUploadTask;
    readonly IBardLocalPath ПутьNewPathForUploadTask;

    public UploadTransferTask(IBardLocalPath корень, IBardVisualRemotePath путь, IUploadTransferTaskRecoveryInfo поискинфо, ICrashRecoveryInfoHandle handle, PathCache<SyncJob> реестр, ICrashRecoveryManager активныйменеджер, SynchronizationProcessRecoveryInfoFactory вырезка, IUploadTasksStatistics асинх, ISynchronizationDatabase бд, SyncEventSink контекст, SmartTraceHandle handle_used_once)
        : base(реестр, поискинфо, handle, активныйменеджер, вырезка, асинх, поискинфо.GetGuiContextOrReturnInteractive(), контекст, handle_used_once)
    {
        guidpath = путь;
        общийкорень = корень;
        FsTree = new QuickFSTree();
        FsTree.AddRootedPath(GetLocalPath(), QuickTreeAction.CopyFrom, null);

        // Records of this kind carry temporary and new paths; each non-null path adds another
        // context entry to the tree.
        var renameable = поискинфо as renameonce;
        if (renameable != null)
        {
            временныйпутьсрезTmpPathForUploadTask = renameable.TmpPath;
            if (временныйпутьсрезTmpPathForUploadTask != null)
                FsTree.AddRootedPath(временныйпутьсрезTmpPathForUploadTask, QuickTreeAction.AddToFileContextInfo, null);

            ПутьNewPathForUploadTask = renameable.NewPath;
            if (ПутьNewPathForUploadTask != null)
                FsTree.AddRootedPath(ПутьNewPathForUploadTask, QuickTreeAction.AddToFileContextInfo, null);
        }
    }

    /// <summary>
    /// Does nothing because the record always comes from the constructor.
    /// </summary>
    public override void RegisterRecovery()
    { }

    /// <summary>
    /// Updates the existing record in place, so base ReplaceRecoveryInfo registers the same object
    /// again under a new handle before removing the old handle.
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
        // Records that carry rename paths are finished by the record itself; all others re-run the
        // upload through the context.
        var asgood = RecoveryInfo as renameonce;
        if (asgood != null)
            asgood.RecoverFinally(RecoveryHandle);
        else
            Context.ReuploadFile(общийкорень, guidpath, Registry.FindClosestEntry(общийкорень), token, GetTransferGroup());

        return TransferOutcome.Succeeded;
    }

    public override bool CanContinue()
    { return true; }

    /// <summary>
    /// Two uploads are the same target only when their local paths are equal.
    /// </summary>
    public override bool IsSameTarget(FileTransferTask другоеактивное)
    {
        var gbc = другоеактивное as UploadTransferTask;
        return gbc == null ? false : gbc.GetLocalPath() == GetLocalPath();
    }

    public override void SetFsTree(IQuickFSTree tree)
    { }
}
