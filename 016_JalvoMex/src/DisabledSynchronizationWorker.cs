internal sealed class DisabledSynchronizationWorker : SyncJobTree
{
    public override bool CanSyncNow()
    {
        return false;
    }

    /// <summary>
    /// Rejects every job, matching CanSyncNow returning false.
    /// </summary>
    protected override bool __n7dabfa01ff8f79447b92ac64(SyncJob job)
    {
        return false;
    }
}
