/*
 * Defines a disposable transfer task that binds to a transfer group, runs with a transfer token,
 * unbinds, and reports a recovery state that moves from unbound through bound states to completed
 * or disposed.
 */
using System;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

internal interface FileTransferTask : IDisposable
{
    CymeVelLocalPath GetLocalPath();
    IQuickFSTree GetFsTree();
    RecoveryState GetState();
    ITransferGroup GetTransferGroup();
    void RegisterRecovery();
    void Bind(ITransferGroup transferGroup, ITransferGroupPreparingHandle transferGroupPreparingHandle);
    TransferOutcome Run(ITransferToken transferToken);
    void Unbind();
    bool IsSameTarget(FileTransferTask other);
    void SetFsTree(IQuickFSTree fsTree);
    bool CanContinue();
}

internal enum RecoveryState
{
    Unbinded = 0,
    BindedNewlyRecovered = 1,
    BindedPending = 2,
    Completed = 3,
    Disposed = 4,
    // Names the callers use for a task that was created and not yet bound.
    New = Unbinded,
    Created = Unbinded,
}
