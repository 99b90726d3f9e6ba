/*
 * Has one Visit overload for each of seven extended transfer states, from Waiting through
 * Completed, so handlers branch by state type.
 */
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public interface ExtendedTTStateVisitor
	{
		void Visit(Waiting stoppedState);

		void Visit(Connecting stoppedState);

		void Visit(WaitingForStream stoppedState);

		void Visit(EvaluatingStreamSize stoppedState);

		void Visit(Transfering stoppedState);

		void Visit(Stopped stoppedState);

		void Visit(Completed stoppedState);
	}
}
