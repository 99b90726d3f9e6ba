/*
 * Accepts requests to refresh cached directories and routes each one to a per-priority
 * FolderContentsQueriesQueue. A request for a folder that already has a query joins that query.
 * One queue is created and started for each priority given to the constructor.
 * _queueByLastInternalIdPath maps a folder's last path ID to the queue that holds its query. It is
 * shared with every queue, and each queue's worker removes the entry when its query finishes. Its
 * monitor serializes RefreshFolder and RemoveQueries. Callers wait on the Refreshed event of their
 * IRefreshRequestResult, which is set either directly here or by the query when it finishes.
 */
using System;
using System.Collections.Generic;
using CFS.Exceptions;
using CFS.Nodes;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.RemoteCommunication.Exceptions;
using Language;
using Utils;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace CFS.Refreshing
{
    internal class RefreshingManager
    {
        #region Instance data
        
        private readonly Cache _cache;
        /// <summary>
        /// One queue per priority given to the constructor; a priority not in this map is rejected
        /// by RefreshFolder.
        /// </summary>
        private readonly Dictionary<InternalRefreshPriority, FolderContentsQueriesQueue> _queueByPriority;
        /// <summary>
        /// Also passed to every queue. Both this class and the queue workers update it under its
        /// own monitor.
        /// </summary>
        private readonly Dictionary<ulong, FolderContentsQueriesQueue> _queueByLastInternalIdPath;
        private ThreadSafeEventWrapper<FolderRefreshedEventArgs> _folderRefreshed =
            new ThreadSafeEventWrapper<FolderRefreshedEventArgs>();

        #endregion

        #region Queue sheduling

        /// <summary>
        /// Marks the directory as not obsolete under its snapshot lock before the query is queued.
        /// </summary>
        private void CreateQueryAndAddToQueue( Directory directoryToRefresh,
                                               InternalRefreshPriority queuePriority, IRefreshRequestResult refreshResult )
        {
            lock( directoryToRefresh.SnapshotLock )
            {
                directoryToRefresh.StatusInCache = CachingStatus.NotObsolete;
            }

            var query = new FolderContentsQuery(directoryToRefresh, refreshResult);

            AddQueryToQueue(query, queuePriority, refreshResult);
        }

        private void AddQueryToQueue( FolderContentsQuery query, InternalRefreshPriority queuePriority, IRefreshRequestResult refreshResult)
        {
            if (query == null) throw new ArgumentNullException( "query" );
            if (refreshResult == null) throw new ArgumentNullException("refreshResult");

            // Records the owning queue before enqueueing, so a later request for the same folder
            // finds the queue. Callers hold the dictionary lock around this.
            _queueByLastInternalIdPath[query.FullFolderPath.Last] = _queueByPriority[queuePriority];
            query.AddListener( refreshResult );
            _queueByPriority[queuePriority].AddQuery( query );
        }

        /// <summary>
        /// Takes a pending query out of one priority's queue, drops its map entry, and queues it
        /// again under another priority with the given listener. RemoveQuery throws if the path is
        /// not pending in the source queue.
        /// </summary>
        private void MoveQuery( InternalRefreshPriority source, InternalRefreshPriority destination, InternalPath path, IRefreshRequestResult refreshResult )
        {
            var existingQuery = _queueByPriority[source].RemoveQuery( path );
            if( existingQuery == null ) throw new Exception( "existingquery == null!" );
            _queueByLastInternalIdPath.Remove( path.Last );
            AddQueryToQueue( existingQuery, destination, refreshResult );
        }

        #endregion

        #region Handling Refreshing Requests

        public void RefreshFolder( Directory directoryToRefresh,
                                   InternalRefreshPriority priority, IRefreshRequestResult refreshResult )
        {
            // Fails fast for a priority no queue was created for.
            if( !_queueByPriority.ContainsKey( priority ) ) throw new UnknownInternalPriorityException( priority );

            // Throttled requests are not queued. The directory is marked Valid, and the caller is
            // told the request was ignored and released at once.
            if( !directoryToRefresh.IsRefreshAllowed( priority.MinIntervalBetweenRefreshes ) )
            {
                directoryToRefresh.StatusInCache = CachingStatus.Valid;
                refreshResult.WasIgnored = true;
                refreshResult.Refreshed.Set();
                return;
            }

            lock( _queueByLastInternalIdPath )
            {
                FolderContentsQueriesQueue workingQueue = null;
                // No query exists for this folder in any queue, so a new one is created at the
                // requested priority.
                if( !_queueByLastInternalIdPath.ContainsKey( directoryToRefresh.InternalId ) )
                {
                    CreateQueryAndAddToQueue( directoryToRefresh, priority, refreshResult );
                    return;
                }
                
                // An existing query is joined in whichever queue holds it, even if that queue's
                // priority differs from the one requested.
                workingQueue = _queueByLastInternalIdPath[directoryToRefresh.InternalId];
                try
                {
                    // Freezes that queue's pending list and running query, so the status read
                    // below cannot change before the listener is attached.
                    workingQueue.Lock();

                    var query = workingQueue.GetQuery( directoryToRefresh.InternalId );

                    switch (query.Status)
                    {
                        // The running query will signal this listener when it finishes; Unlock
                        // still runs through finally.
                        case QueryStatus.InProgress:
                        {
                            query.AddListener( refreshResult );
                            return;
                        }
                        // Joins the waiting query, so one refresh serves every caller.
                        case QueryStatus.InQueue:
                        {
                            query.AddListener( refreshResult );
                            break;
                        }
                        // Reached when the worker has finished the query but has not yet dropped
                        // its map entry. The earlier outcome's exception is copied and the caller
                        // is released without a new refresh.
                        case QueryStatus.Processed:
                        {
                            refreshResult.ExceptionRaised = query.ExceptionRaised;
                            refreshResult.Refreshed.Set();
                            break;
                        }
                        default: throw new Exception( "Unknown query status!" );
                    }
                }
                finally
                {
                    // Runs on every exit from the try block, including the return in the
                    // in-progress case and any exception from GetQuery.
                    if( workingQueue != null ) workingQueue.Unlock();
                }
            }
        }

        #endregion

        #region Events & Eventhandlers
        public event EventHandler<FolderRefreshedEventArgs> FolderRefreshed
        {
            add
            {
                _folderRefreshed.AddHandler( value );
            }
            remove
            {
                _folderRefreshed.RemoveHandler( value );
            }
        }

        /// <summary>
        /// Raises through the thread-safe wrapper, which keeps the handler list consistent while
        /// handlers are added or removed.
        /// </summary>
        protected virtual void OnFolderRefreshed( FolderRefreshedEventArgs e )
        {
            _folderRefreshed.Raise( this, e );
        }
        #endregion

        #region Instance management

        /// <summary>
        /// Each priority gets its own queue, whose worker thread is started immediately.
        /// </summary>
        public RefreshingManager( Cache cache, IEnumerable<InternalRefreshPriority> usedPriorities )
        {
            if( cache == null) throw new ArgumentNullException( "cache" );
            if( usedPriorities == null) throw new ArgumentNullException( "usedPriorities" );

            _cache = cache;
            _queueByPriority = new Dictionary<InternalRefreshPriority, FolderContentsQueriesQueue>();
            _queueByLastInternalIdPath = new Dictionary<ulong, FolderContentsQueriesQueue>();

            foreach( var priority in usedPriorities )
            {
                _queueByPriority [priority] = new FolderContentsQueriesQueue( priority, _queueByLastInternalIdPath );
                _queueByPriority[priority].Start();
            }
        }

        /// <summary>
        /// Removes pending queries in every queue whose folder is the given one or lies below it,
        /// along with their map entries. Queries that are already running are not affected.
        /// </summary>
        public void RemoveQueries( ulong lastItemInPathId )
        {
            lock( _queueByLastInternalIdPath )
            {
                foreach( var queue in _queueByPriority.Values )
                {
                    IEnumerable<FolderContentsQuery> removedQueries = queue.RemoveRelatedQueries( lastItemInPathId );

                    foreach( var removedQuery in removedQueries )
                    {
                        _queueByLastInternalIdPath.Remove( removedQuery.FullFolderPath.Last );
                    }
                }
            }
        }

        /// <summary>
        /// Stops every worker. Running queries finish, while pending ones are never processed and
        /// their listeners are not signaled.
        /// </summary>
        public void Terminate()
        {
            foreach( var queue in _queueByPriority.Values )
            {
                queue.Stop();
            }
        }
        #endregion
    }
}
