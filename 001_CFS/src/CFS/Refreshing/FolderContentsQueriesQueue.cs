/*
 * Runs folder refresh queries for one priority on a dedicated background thread. Queries are added
 * to a MyQueue. The worker waits on the queue's monitor, takes the oldest query, and runs it
 * outside that lock. It then removes the folder's entry from the dictionary that RefreshingManager
 * shares with every queue. The _queue monitor guards the pending list, and _currentQueryLock
 * guards the query being run, so callers can find a query whether it is waiting or in progress.
 * Start must be called once before any work runs. Stop ends the loop, and a stopped queue cannot
 * be started again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CFS.Exceptions;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using Language;

namespace CFS.Refreshing
{
    // queue for FolderContentsQuery
    internal class FolderContentsQueriesQueue
    {
        #region Constraints (Texts)
        
        private readonly string M_SpecifiedItemDoesNotExist = "Specified item does not exist!";
        private readonly string M_CannotInvalidateOpenedItem = "Cannot invalidate opened item!";
        private readonly string M_CannotRestartQueueProcess = "Cannot restart queue process!";

        #endregion

        #region Variables for this instance
        
        /// <summary>
        /// Holds the pending queries. Its monitor is also the lock and wait/pulse object for the
        /// whole queue.
        /// </summary>
        private readonly MyQueue _queue;
        private readonly object _currentQueryLock = new object();
        private readonly Thread _queueProcessingThread;
        private readonly InternalRefreshPriority _priority;
        /// <summary>
        /// The query the worker is running; null between queries. Read and written only under
        /// _currentQueryLock.
        /// </summary>
        private FolderContentsQuery _currentQuery;
        /// <summary>
        /// Set by Stop. The worker checks it on every pass of its loop.
        /// </summary>
        private bool _shouldQuit;
        /// <summary>
        /// Maps a folder's last path ID to the queue that holds its query. Owned by
        /// RefreshingManager, which locks it around its own updates.
        /// </summary>
        private readonly IDictionary<ulong, FolderContentsQueriesQueue> _queueByLastInternalIdPath;

        #endregion

        #region Queue activity

        private void Process()
        {
            while( true )
            {
                lock( _queue )
                {
                    // Waits only when nothing is pending and no stop has been requested. After
                    // waking it re-checks the stop flag, so a stop requested while waiting ends
                    // the loop.
                    if( _queue.IsEmpty && !_shouldQuit )
                    {
                        System.Threading.Monitor.Wait( _queue );
                    }
                    if( _shouldQuit )
                    {
                        break;
                    }
                    lock( _currentQueryLock )
                    {
                        // Dequeue returns null when a pulse arrived with nothing pending (for
                        // example after RemoveQuery). The null check below then skips that pass.
                        _currentQuery = _queue.Dequeue();
                    }
                }
                if( _currentQuery != null )
                {
                    // Runs without holding the _queue lock, so new queries can be added while a
                    // refresh is in progress.
                    _currentQuery.Process();
                    lock( _queueByLastInternalIdPath )
                    {
                        // Dropping the entry after processing means a later request for this
                        // folder creates a fresh query instead of joining this finished one.
                        _queueByLastInternalIdPath.Remove(_currentQuery.FullFolderPath.Last);
                    }
                    lock( _currentQueryLock )
                    {
                        _currentQuery = null;
                    }
                }
            }
        }

        #endregion

        #region Instance management

        internal InternalRefreshPriority Priority
        {
            get
            {
                return _priority;
            }
        }

        /// <summary>
        /// The worker thread is created here but not started. Start must be called separately.
        /// </summary>
        public FolderContentsQueriesQueue( InternalRefreshPriority priority, 
                                           IDictionary<ulong, FolderContentsQueriesQueue> queueByLastInternalIdPath )
        {
            if( queueByLastInternalIdPath == null ) throw new ArgumentNullException( "queueByLastInternalIdPath" );

            _priority = priority;
            _queueByLastInternalIdPath = queueByLastInternalIdPath;
            _queue = new MyQueue();
            _queueProcessingThread = new Thread( Process );
            _queueProcessingThread.Name = string.Format( "CFSQueueThread( priority = {0} )",
                                                         priority.Value.ToString() );
            // A background thread does not keep the process alive if Stop is never called.
            _queueProcessingThread.IsBackground = true;
            _queueProcessingThread.Priority = priority.QueueThreadPriority;
        }

        #endregion

        #region Queue management

        /// <summary>
        /// Looks among pending queries first, then at the running one. If the folder is in neither,
        /// it throws ArgumentException. The nested lock on _currentQueryLock is already held and is
        /// simply re-entered.
        /// </summary>
        public FolderContentsQuery GetQuery( ulong lastItemInPathId )
        {
            lock( _queue )
            {
                lock( _currentQueryLock )
                {
                    var result = _queue.GetQuery( lastItemInPathId );

                    if( result == null )
                    {
                        lock( _currentQueryLock )
                        {
                            if( _currentQuery != null &&
                                _currentQuery.FullFolderPath.Last == lastItemInPathId )
                            {
                                result = _currentQuery;
                            }
                            else
                            {
                                throw new ArgumentException( M_SpecifiedItemDoesNotExist );
                            }
                        }
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Throws if no pending query has this exact path. The pulse wakes the worker, which finds
        /// nothing new and goes back to waiting.
        /// </summary>
        public FolderContentsQuery RemoveQuery( InternalPath path )
        {
            lock( _queue )
            {
                var query = _queue.Remove( path );
                if( query == null )
                {
                    throw new Exception( "query == null" );
                }

                Monitor.Pulse( _queue );
                return query;
            }
        }

        public void AddQuery( FolderContentsQuery query )
        {
            lock( _queue )
            {
                _queue.Enqueue( query );
                Monitor.Pulse( _queue );
            }
        }

        /// <summary>
        /// Only pending queries are removed. A query that is already running is not affected.
        /// </summary>
        public IEnumerable<FolderContentsQuery> RemoveRelatedQueries( ulong lastItemInPathId )
        {
            IEnumerable<FolderContentsQuery> removed;

            lock( _queue )
            {
                removed = _queue.RemoveRelated( lastItemInPathId );
            }

            return removed;
        }

        /// <summary>
        /// Takes _queue, then _currentQueryLock, which matches the worker's order. It then takes
        /// the running query's settings lock, so that query's status cannot change while the caller
        /// inspects it. Because _currentQueryLock is held, _currentQuery cannot change before
        /// Unlock.
        /// </summary>
        public void Lock()
        {
            Monitor.Enter( _queue );
            Monitor.Enter( _currentQueryLock );
            if( _currentQuery != null )
            {
                Monitor.Enter( _currentQuery.SettingsChangeLock );
            }
        }
        /// <summary>
        /// Must be called on the same thread as Lock. It releases the same locks in reverse order;
        /// the running query is the same one because it could not change meanwhile.
        /// </summary>
        public void Unlock()
        {
            if( _currentQuery != null )
            {
                Monitor.Exit( _currentQuery.SettingsChangeLock );
            }
            Monitor.Exit( _currentQueryLock );
            Monitor.Exit( _queue );
        }
        #endregion

        #region Thread management
        /// <summary>
        /// The worker exits at its next loop check. A query that is already running finishes first,
        /// and queries still pending are left unprocessed.
        /// </summary>
        public void Stop()
        {
            lock( _queue )
            {
                _shouldQuit = true;
                Monitor.PulseAll( _queue );
            }
        }

        /// <summary>
        /// Refuses to start after Stop. Calling Start twice on the same Thread object also throws.
        /// </summary>
        public void Start()
        {
            lock( _queue )
            {
                if( _shouldQuit )
                {
                    throw new InvalidOperationException( M_CannotRestartQueueProcess );
                }
            }

            _queueProcessingThread.Start();
        }
        #endregion

    }
}
