/*
 * Holds the state of one synchronization job bound to a local path: the synchronization root and
 * file filter looked up in the database, a cache of elements beneath the root's remote path, and a
 * list of FileTransferTask entries. HasPendingChanges resolves the root and filter, and
 * ConfirmState builds on it to load the elements cache; both are serialized by stateLock. Tasks
 * enter the list through ReportOutcome and leave through NotifyOutcome, and PlanActions reads the
 * actions they hold for one path, all coordinating on nodesLock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalvoMex;
using UsnJorunalReader.Exceptions;
using Utils;

internal sealed class SyncJob : SyncJobBase
{
    private CymeVelLocalPath localPath;

    /// <summary>
    /// Marked NonSerialized, unlike localPath and the other state fields.
    /// </summary>
    [NonSerialized]
    protected readonly ISynchronizationDatabase database;

    [NonSerialized]
    private readonly ILoggedUserContext userContext;

    private readonly List<FileTransferTask> nodes = new List<FileTransferTask>();

    private readonly object nodesLock = new object();

    private readonly object stateLock = new object();

    private readonly IQuickFSTree quickTree = new QuickFSTree();

    private readonly SmartTraceSource trace;

    private int rotationCounter;

    private ISynchronizationRoot syncRoot;

    private IFileFilter fileFilter;

    private IElementsCache elementsCache;

    private DateTime lastSyncTime;

    private bool isActive;

    private SynchronizationType syncType;

    protected readonly Guid jobId = Guid.NewGuid();

    public CymeVelLocalPath LocalPath()
    {
        return localPath;
    }

    public void SetLocalPath( CymeVelLocalPath value )
    {
        localPath = value;
    }
    
    public ISynchronizationRoot SyncRoot()
    {
        return syncRoot;
    }

    private void SetSyncRoot( ISynchronizationRoot value )
    {
        syncRoot = value;
    }
    
    public IFileFilter FileFilter
    {
        get
        {
            return fileFilter;
        }
    }

    private void SetFileFilter( IFileFilter value )
    {
        fileFilter = value;
    }
    
    public IElementsCache ElementsCache
    {
        get
        {
            return elementsCache;
        }
    }

    private void SetElementsCache( IElementsCache value )
    {
        elementsCache = value;
    }

    public DateTime GetLastSyncTime()
    {
        return lastSyncTime;
    }

    public void SetLastSyncTime( DateTime value )
    {
        lastSyncTime = value;
    }

    public bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
        }
    }

    public SynchronizationType SyncType()
    {
        return syncType;
    }

    private void SetSyncType( SynchronizationType value )
    {
        syncType = value;
    }
    
    /// <summary>
    /// Hands out nodesLock itself, so outside code can lock on the same object and stay consistent
    /// with ReportOutcome, NotifyOutcome and PlanActions.
    /// </summary>
    public object Tag
    {
        get
        {
            return nodesLock;
        }
    }

    public ICollection<FileTransferTask> GetNodes()
    {
        lock ( nodesLock )
        {
            return nodes;
        }
    }

    public IQuickFSTree QuickTree
    {
        get
        {
            return quickTree;
        }
    }

    /// <summary>
    /// Counts calls and returns true once every ActivelyRotChange + 1 calls, then restarts the
    /// count; if the constant were 3, calls one to three return false and the fourth returns true
    /// and resets to zero.
    /// </summary>
    public bool ShouldRotate()
    {
        lock ( nodes )
        {
            if ( ++rotationCounter > SynchronizationConstants.ActivelyRotChange )
            {
                rotationCounter = 0;
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// The item is kept only if no listed task targets the same thing and its tree holds at least
    /// one entry; otherwise it is disposed here, so the caller must not use it after a rejected
    /// report.
    /// </summary>
    public void ReportOutcome( FileTransferTask item )
    {
        using (SmartTraceHandle traceHandle = trace.CreateTraceContext( this, jobId, EmbeddedStrings.LookupString(1673068476) ))
        {
            lock ( nodesLock )
            {
                item.SetFsTree( quickTree );
                nodes.ForEach( t => item.SetFsTree( t.GetFsTree() ) );

                var isNewItem = nodes.Find( t => t.IsSameTarget( item ) ) == null;
                var itemContainsSynchronizations = item.GetFsTree().HasAtLeast( 1 );

                traceHandle.TraceVerbose( EmbeddedStrings.LookupString(1673068444), isNewItem, itemContainsSynchronizations ); // Not containing instance & any action in QFS

                if (isNewItem && itemContainsSynchronizations)
                {
                    // Recovery is registered only for items actually kept, before they become
                    // visible in the list.
                    item.RegisterRecovery();
                    nodes.Add( item );
                }
                else
                {
                    item.Dispose();
                }                
            }
        }
    }

    public void NotifyOutcome( FileTransferTask item )
    {
        lock ( nodesLock )
        {
            nodes.Remove( item );    
        }
    }

    /// <summary>
    /// Refreshes SyncRoot and FileFilter from the database as a side effect; returns false when the
    /// path has no parent root, when a lookup throws ElementNotFoundException (not traced) or on
    /// any other exception (traced).
    /// </summary>
    public bool HasPendingChanges()
    {
        lock ( stateLock )
        {
            try
            {
                SetSyncRoot( database.FindParentRootNode( LocalPath() ) );

                if ( SyncRoot() == null ) return false;

                // A FilterID of 0 selects the default filter; any other value casts the database
                // to IProfilesDatabase, and a database that does not implement it throws, which
                // the general catch turns into false.
                SetFileFilter( (SyncRoot().FilterID == 0) ? database.GetDefaultFilter() : ((IProfilesDatabase)database).GetFilter( SyncRoot() ) );
                
                return true;
            }
            catch ( ElementNotFoundException )
            {
                return false;
            }
            catch ( Exception ex )
            {
                trace.TraceException( ex );
                return false;
            }
        }
    }

    /// <summary>
    /// Taking stateLock here and again inside HasPendingChanges is allowed because C# locks are
    /// reentrant on the same thread, so root, filter and cache are refreshed as one step.
    /// </summary>
    public bool ConfirmState(bool includePath = true)
    {
        lock ( stateLock )
        {
            try
            {
                if ( !HasPendingChanges())
                {
                    return false;
                }

                // Passes the negation of includePath, and runs only after HasPendingChanges has
                // set a non-null SyncRoot.
                SetElementsCache( database.GetAllElementBelowCached( SyncRoot().TargetRemotePath, !includePath) );
                
                return true;
            }
            catch ( Exception ex )
            {
                trace.TraceException( ex );
                return false;
            }
        }
    }

    /// <summary>
    /// Only tasks in the New state whose tree has an entry at this path contribute; the HashSet
    /// collapses duplicate actions, and an empty set means no pending task touches the path.
    /// </summary>
    public HashSet<QuickTreeAction> PlanActions( CymeVelLocalPath path )
    {
        HashSet<QuickTreeAction> result = new HashSet<QuickTreeAction>();
        lock (nodesLock)
        {
            foreach (FileTransferTask s in GetNodes())
            {
                if (s.GetState() == RecoveryState.New && s.GetFsTree().Find(path) != null)
                {
                    result.Add(s.GetFsTree().Find( path ).QuickAction);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Throws ArgumentNullException for a null database; the job starts inactive and the trace
    /// source is chosen from the user context before the first trace context is opened.
    /// </summary>
    internal SyncJob( ISynchronizationDatabase db, CymeVelLocalPath path, SynchronizationType synctype, ILoggedUserContext userContext )
    {
        if ( db == null )
        {
            throw new ArgumentNullException( EmbeddedStrings.LookupString( 1673067561 ) );
        }
        this.userContext = userContext;
        IsActive = false;

        database = db;
        localPath = path;
        SetSyncType( synctype );

        trace = Logger.GetTraceSource( SynchronizationConstants.SmartTraceName, userContext );

        using (SmartTraceHandle traceHandle = trace.CreateTraceContext( this, jobId, EmbeddedStrings.LookupString(1673067623)))
        {
            traceHandle.StartContext();
        }
    }
}
