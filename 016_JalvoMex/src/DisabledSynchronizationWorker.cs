/// <summary>
/// A sync job tree that never allows syncing now and accepts no jobs.
/// </summary>
internal sealed class DisabledSynchronizationWorker : SyncJobTree
{
    public override bool CanSyncNow()
    {
        return false;
    }

    protected override bool AcceptsJob(SyncJob job)
    {
        return false;
    }
}
