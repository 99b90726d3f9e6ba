namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Tracks a task's queue membership from before it is added until it has left.
	/// </summary>
	public enum QueueStatus
	{
		BeforeAdd,
		Added,
		Rejected,
		Left
	}
}
