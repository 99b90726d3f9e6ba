/*
 * Reports which of pause, stop and resume a session allows now.
 */
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public interface IAvailableOperationsInfo
	{
		bool IsPausingAvailable { get; }

		bool IsStoppingAvailable { get; }

		bool IsResumingAvailable { get; }
	}
}
