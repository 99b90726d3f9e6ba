using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

sealed class RefreshOperation
{
    readonly object syncRoot = new object();

    private readonly List<IRefreshRequestResult> results;

    private readonly CachedDirectoryNode node;

    private RefreshOutcome state;

    private Exception error;

    private bool somethingChanged;

    ManualResetEvent completed = new ManualResetEvent(false);

    internal RefreshOperation(CachedDirectoryNode node, IRefreshRequestResult result)
    {
        this.node = node;
        this.results = new List<IRefreshRequestResult>(1);
        this.results.Add(result);
    }

    public Exception GetError()
    {
        return this.error;
    }

    internal object GetSyncRoot()
    {
        return this.syncRoot;
    }

    internal RefreshOutcome GetState()
    {
        return this.state;
    }

    private void SetState(RefreshOutcome newState)
    {
        lock(this.syncRoot)
        {
            this.state = newState;
        }
    }

    internal InternalPath GetPath()
    {
        return this.node.GetInternalPath();
    }

    internal void Run()
    {
        this.SetState(RefreshOutcome.Running);

        try
        {
            this.somethingChanged = this.node.Refresh();
        }
        catch(Exception u)
        {
            this.error = u;
        }
        finally
        {
            this.SetState(RefreshOutcome.Finished);
            this.NotifyResults();
        }
    }

    private void NotifyResults()
    {
        lock(this.syncRoot)
        {
            foreach(var t in this.results)
            {
                t.ExceptionRaised = this.error;
                t.SomethingChanged = this.somethingChanged;
                t.Refreshed.Set();
            }
        }
    }

    internal void AddResult(IRefreshRequestResult result)
    {
        lock(this.syncRoot)
        {
            this.results.Add(result);
        }
    }

    internal void RemoveResult(IRefreshRequestResult result)
    {
        lock(this.syncRoot)
        {
            if(this.results.Contains(result))
            {
                this.results.Remove(result);
            }
        }
    }

    public override string ToString()
    {
        return this.node.InternalId.ToString();
    }
}
