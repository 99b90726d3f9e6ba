using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore
{
    /// <summary>
    /// Recovery data of a local file being updated through a temporary file: the temporary file,
    /// the file it replaces, and whether that file did not exist before the update.
    /// </summary>
    public interface IUpdateTransferTaskRecoveryInfo : ITempFileRecoveryInfo
    {
        IBardLocalPath LocalPath { get; }

        bool IsFirstUpdate { get; }
    }
}
