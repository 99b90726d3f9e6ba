/*
 * Builds a chain of job containers: each node keeps SyncJob entries keyed by local path and hands
 * jobs, removals and rotation progress up to its parent. Subclasses choose which jobs to keep
 * through AcceptsJob and decide through ResolveOutcome whether an accepted job is also passed
 * upward. Lifecycle and sync-now hooks are empty virtual methods for subclasses to fill in.
 */
using System;
using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;

internal abstract class SyncJobTree
{
    private readonly ISynchronizationDatabase database;

    private readonly Dictionary<CymeVelLocalPath, SyncJob> jobs = new Dictionary<CymeVelLocalPath, SyncJob>();

    protected object jobLock = new object();

    private readonly ExceptionNotifier exceptionNotifier;

    private readonly SyncEventSink eventSink;

    private SyncJobTree parent;

    /// <summary>
    /// Callback type that ForEachJob runs for each stored job.
    /// </summary>
    protected delegate void JobAction( SyncJob roots );

    abstract protected bool AcceptsJob( SyncJob root );

    public SyncJobTree GetParent()
    {
        return parent;
    }
    
    public void SetParent( SyncJobTree value )
    {
        parent = value;
    }


    /// <summary>
    /// The callback runs while jobLock is held and the dictionary is being enumerated, so a
    /// callback that adds or removes jobs here would modify the dictionary during enumeration and
    /// throw InvalidOperationException.
    /// </summary>
    protected void ForEachJob( JobAction fn )
    {
        lock ( jobLock )
        {
            foreach ( SyncJob root in jobs.Values )
            {
                fn( root );
            }
        }
    }

    protected ISynchronizationDatabase GetDatabase()
    {
        return database;
    }
    
    /// <summary>
    /// Returns the live dictionary rather than a copy, and reading it does not take jobLock.
    /// </summary>
    public IDictionary<CymeVelLocalPath, SyncJob> GetJobsByPath()
    {
        return jobs;
    }

    public SyncEventSink GetEventSink()
    {
        return eventSink;
    }

    protected ExceptionNotifier GetFactory()
    {
        return exceptionNotifier;
    }

    public virtual void OnRotationChanged( int percentage )
    {
    }

    /// <summary>
    /// Runs this node's hook first, then walks every ancestor up to the root, so each level sees
    /// the same percentage.
    /// </summary>
    public void NotifyRotation( int percentage )
    {
        OnRotationChanged( percentage );

        if ( GetParent() != null )
        {
            GetParent().NotifyRotation( percentage );
        }
    }

    /// <summary>
    /// A job this node rejects, or whose path is already stored, goes straight to the parent; an
    /// accepted job goes further up only when ResolveOutcome returns RootChangeKind.a, which the
    /// base implementation always does.
    /// </summary>
    public void AddJob( SyncJob item, bool treatAsHesitant )
    {
        if ( AcceptsJob( item ) && !jobs.ContainsKey( item.LocalPath() ) )
        {

            lock ( jobLock )
            {
                jobs.Add( item.LocalPath(), item );
            }

            var res = ResolveOutcome(item.LocalPath(), treatAsHesitant);
            if (res == RootChangeKind.a && GetParent() != null)
            {
                GetParent().AddJob( item, treatAsHesitant );
            }
        }
        else if ( GetParent() != null )
        {
            GetParent().AddJob( item, treatAsHesitant );
        }
    }

    /// <summary>
    /// OnJobRemoved runs outside jobLock and only when this node actually held the path, while
    /// propagation to the parent depends solely on the passed kind being RootChangeKind.a.
    /// </summary>
    public void RemoveJob( CymeVelLocalPath path, RootChangeKind justCanceledParentItemProcessing )
    {
        bool itemWasRemoved = false;
        lock ( jobLock )
        {
            if ( jobs.ContainsKey( path ) )
            {
                jobs.Remove( path );
                itemWasRemoved = true;
            }
        }

        if ( itemWasRemoved )
        {
            OnJobRemoved(path);
        }

        if ( GetParent() != null && justCanceledParentItemProcessing == RootChangeKind.a )
        {
            GetParent().RemoveJob( path, RootChangeKind.a );
        }
    }

    /// <summary>
    /// Leaves database, notifier and sink null, so code relying on them must use the other
    /// constructor.
    /// </summary>
    protected SyncJobTree()
    {
    }

    /// <summary>
    /// Each of the three dependencies is required and checked for null before any is stored.
    /// </summary>
    protected SyncJobTree( ISynchronizationDatabase db, ExceptionNotifier dirManager, SyncEventSink excluderManager )
    {
        if ( db == null )
        {
            throw new ArgumentNullException( EmbeddedStrings.LookupString( 1673067561 ) );
        }
        if ( dirManager == null )
        {
            throw new ArgumentNullException( EmbeddedStrings.LookupString( 1673067535 ) );
        }
        if (excluderManager == null)
        {
            throw new ArgumentNullException( EmbeddedStrings.LookupString( 1673067544 ) );
        }

        database = db;
        exceptionNotifier = dirManager;
        eventSink = excluderManager;
    }

    public virtual void OnInitialized()
    {
            
    }

    public virtual void OnStopped()
    {
        
    }

    public virtual void OnSyncNow( CymeVelLocalPath root, SyncNowMode mode, GuiProviderContext context )
    {

    }

    public virtual bool CanSyncNow()
    {
        return true;
    }
    
    virtual protected RootChangeKind ResolveOutcome( CymeVelLocalPath path, bool treatAsHesitant )
    {
        return RootChangeKind.a;
    }
    virtual protected void OnJobRemoved( CymeVelLocalPath path )
    {
    }
}
