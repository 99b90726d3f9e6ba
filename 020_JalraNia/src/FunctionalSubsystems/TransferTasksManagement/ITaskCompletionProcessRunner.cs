/*
 * Attaches itself to one transfer task passed in by the caller.
 */
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public interface ITaskCompletionProcessRunner
	{
		void AttachTo(ITransferTask task);
	}
}
