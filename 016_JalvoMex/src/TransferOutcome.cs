/// <summary>
/// What FileTransferTask.Run did with a task: only StartedPerforming hands the task over (the
/// manager then disposes it and drops it from its job); any other outcome keeps it for a later pass.
/// </summary>
internal enum TransferOutcome
{
    Succeeded,
    Success = Succeeded,
    Failed,
    Postponed,
    StartedPerforming,
}
