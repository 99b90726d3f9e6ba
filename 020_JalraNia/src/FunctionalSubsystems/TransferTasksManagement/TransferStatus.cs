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
        Hibernated,
        // States the callers name: a failed transfer, and states of their own.
        Failed,
        Queue_MustLogout,
        MustStart,
        Completing,
        Skipped,
        WaitingForUserResponse,
        // Names the callers use for the same states.
        Queue_Waiting = Waiting,
        Pending = Waiting,
        TS_QUEUE = Waiting,
        Running = Transferring,
        InProgress = Transferring,
        Progressing = Transferring,
        Cancelled = Stopped,
        Canceled = Stopped,
        Finished = Completed,
        Finished_OK = Completed,
        TS_COMPLETED = Completed,
        Stopped_Error = Failed,
        FinishedWithError = Failed,
        CompletedUnsuccessfully = Failed,
        Error = Failed,
        Exception = Failed
    }
}
