/*
 * Wraps a SyncJob and forwards every member to it, so subclasses can add behaviour on top of an
 * existing job. Writes such as SetLocalPath and the IsActive setter go straight to the wrapped
 * job, so its state is shared with anything else holding that job.
 */
using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

internal class SynchronizationForwarder : SyncJobBase
{
    /// <summary>
    /// Set once and never replaced; no null check is made, so a null job fails on the first
    /// forwarded call.
    /// </summary>
    private readonly SyncJob job;

    public SynchronizationForwarder(SyncJob job)
    {
        this.job = job;
    }

    /// <summary>
    /// Gives callers the wrapped job itself, bypassing any behaviour a subclass adds.
    /// </summary>
    public SyncJob GetEntry()
    {
        return job;
    }

    public IBardLocalPath LocalPath()
    {
        return job.LocalPath();
    }

    /// <summary>
    /// Changes the wrapped job's path, which is what LocalPath() then returns.
    /// </summary>
    public void SetLocalPath(IBardLocalPath value)
    {
        job.SetLocalPath(value);
    }

    public ISynchronizationRoot SyncRoot()
    {
        return job.SyncRoot();
    }

    public IFileFilter FileFilter
    {
        get
        {
            return job.FileFilter;
        }
    }

    public IElementsCache ElementsCache
    {
        get
        {
            return job.ElementsCache;
        }
    }

    /// <summary>
    /// Both directions go to the wrapped job, so this wrapper holds no flag of its own.
    /// </summary>
    public bool IsActive
    {
        get
        {
            return job.IsActive;
        }
        set
        {
            job.IsActive = value;
        }
    }

    public IQuickFSTree QuickTree
    {
        get
        {
            return job.QuickTree;
        }
    }

    public object Tag
    {
        get
        {
            return job.Tag;
        }
    }

    public SynchronizationType SyncType()
    {
        return job.SyncType();
    }

    public void ReportOutcome(FileTransferTask task)
    {
        job.ReportOutcome(task);
    }

    public void NotifyOutcome(FileTransferTask task)
    {
        job.NotifyOutcome(task);
    }

    public bool HasPendingChanges()
    {
        return job.HasPendingChanges();
    }

    /// <summary>
    /// The flag is passed through and the job's answer is returned unchanged.
    /// </summary>
    public bool ConfirmState(bool confirmed)
    {
        return job.ConfirmState(confirmed);
    }

    public HashSet<QuickTreeAction> PlanActions(IBardLocalPath localPath)
    {
        return job.PlanActions(localPath);
    }
}
