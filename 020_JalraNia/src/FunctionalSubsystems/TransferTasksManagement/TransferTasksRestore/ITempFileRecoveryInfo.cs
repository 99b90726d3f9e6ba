/*
 * Extends the crash-recovery contract with one local path, TmpPath.
 * ICommitConflictedTransferTaskRecoveryInfo inherits it alongside the transfer-task members.
 */
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.CrashRecovery;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore
{
    public interface ITempFileRecoveryInfo : ICrashRecoveryInfo
    {
        IBardLocalPath TmpPath { get; }
    }
}
