/*
 * Transfer task state that hands itself to a visitor through Accept.
 */
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public interface ExtendedTTState
	{
		void Accept(ExtendedTTStateVisitor visitor);
		
	}
}
