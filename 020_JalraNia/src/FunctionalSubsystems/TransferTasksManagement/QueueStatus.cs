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
		Left,
		// Names the callers use: a task not queued yet, a new one, one refused (a duplicate or an
		// error), and the ways a task leaves the queue (run to its end, stopped with the queue).
		NotQueued = BeforeAdd,
		QS_NEW = Added,
		QS_DUPLICATE = Rejected,
		Error = Rejected,
		QS_STOPPED = Left,
		ComletedOrFailed = Left,
		Failed = Left,
		Successful = Left,
		FinishedWithSuccess = Left
	}
}
