/*
 * Combines the crash-recovery, temp-file, transfer-task and upload recovery contracts. It adds a
 * second local path, NewPath, and RecoverFinally, which receives a crash-recovery handle.
 */
using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore
{
    public interface ICommitConflictedTransferTaskRecoveryInfo : CrashRecovery.ICrashRecoveryInfo, ITempFileRecoveryInfo, ITransferTaskRecoveryInfo, IUploadTransferTaskRecoveryInfo
    {
        IBardLocalPath NewPath { get; }
        void RecoverFinally(CrashRecovery.ICrashRecoveryInfoHandle crashHandle);
    }
}
