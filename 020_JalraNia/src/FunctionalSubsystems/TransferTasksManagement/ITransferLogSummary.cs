/*
 * Counts per category, an overall outcome and the summary in compressed bytes. The categories are
 * enqueued, succeeded, failed, warnings, errors and unspecified.
 */
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    public interface ITransferLogSummary
    {
        int Enqueued { get; }
        int Succeeded { get; }
        int Failed { get; }
        int Warnings { get; }
        int Unspecified { get; }
        int Errors { get; }

        RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed.SSNOutcome Outcome { get; }

        byte[] CompressedSummary { get; }
    }
}
