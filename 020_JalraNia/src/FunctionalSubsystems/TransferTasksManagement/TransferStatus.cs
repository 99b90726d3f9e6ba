namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Hibernated is listed last, after Completed.
	/// </summary>
	public enum TransferStatus
	{
		Waiting,
		Transferring,
		Paused,
		Stopped,
		Completed,
        Hibernated
    }
}
