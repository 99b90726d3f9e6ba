using System;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;

/// <summary>
/// A synchronizer that watches its jobs instead of searching them: it holds the jobs it accepts
/// (they are not passed on along the chain) and asks for the rest through events: PathChanged when
/// a job needs a whole search, JobReleased when it can no longer watch a job (the worker takes it
/// over), JobClaimed when it takes a job back from the worker.
/// </summary>
internal abstract class SyncBase : SyncJobTree
{
    public event EventHandler<LocalPathEventArgs> PathChanged;
    public event EventHandler<ItemEventArgs> JobReleased;
    public event EventHandler<ItemEventArgs> JobClaimed;

    protected SyncBase(ISynchronizationDatabase database, ExceptionNotifier exceptionNotifier, SyncEventSink eventSink)
        : base(database, exceptionNotifier, eventSink)
    {
    }

    protected override RootChangeKind ResolveOutcome(IBardLocalPath path, bool treatAsHesitant)
    {
        OnJobAdded(path, treatAsHesitant);
        return RootChangeKind.None;
    }

    protected virtual void OnJobAdded(IBardLocalPath path, bool userNewRoot)
    {
    }

    /// <summary>
    /// The handlers run on the caller's thread; a handler reports a walker to the job, which takes
    /// the job's own lock.
    /// </summary>
    protected void OnPathChanged(IBardLocalPath path)
    {
        EventHandler<LocalPathEventArgs> handler = PathChanged;
        if (handler != null)
            handler(this, new LocalPathEventArgs(path));
    }

    protected void OnJobReleased(SyncJob job)
    {
        EventHandler<ItemEventArgs> handler = JobReleased;
        if (handler != null)
            handler(this, new ItemEventArgs(job));
    }

    protected void OnJobClaimed(SyncJob job)
    {
        EventHandler<ItemEventArgs> handler = JobClaimed;
        if (handler != null)
            handler(this, new ItemEventArgs(job));
    }

    /// <summary>
    /// The job this synchronizer holds for the path, or null.
    /// </summary>
    protected SyncJob FindJob(IBardLocalPath path)
    {
        lock (jobLock)
        {
            SyncJob job;
            return GetJobsByPath().TryGetValue(path, out job) ? job : null;
        }
    }
}
