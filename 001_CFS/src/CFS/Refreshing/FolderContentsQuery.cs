/*
 * One pending refresh of one directory, together with the callers waiting for it. The queue worker
 * calls Process, which runs the directory's Refresh and records its result or exception. Process
 * then fills in and signals every registered IRefreshRequestResult. Status moves from InQueue to
 * InProgress to Processed. The settings lock guards status changes and the listener list, so
 * RefreshingManager can inspect the status and attach a listener without a change happening in
 * between.
 */
using System;
using System.Threading;
using CFS.Exceptions;
using CFS.Nodes;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication.Exceptions;
using Language;
using System.Collections.Generic;
using RalvoRix.Paths;

namespace CFS.Refreshing
{
    internal enum QueryStatus
    {
        /// <summary>
        /// The first member, so a new query starts in this state without an explicit assignment.
        /// </summary>
        InQueue,
        InProgress,
        Processed
    };

    internal class FolderContentsQuery
    {
        private readonly object _settingsChangeLock = new object();
        private ManualResetEvent _queryCancelled = new ManualResetEvent( false );

        private readonly Directory _folder;
        private QueryStatus _status;
        private Exception _exceptionRaised;
        /// <summary>
        /// Callers waiting on this query's outcome. Every entry is signaled when processing ends.
        /// </summary>
        private readonly List<IRefreshRequestResult> _refreshResults;
        private bool _somethingChanged;
        
        public Exception ExceptionRaised
        {
            get
            {
                return _exceptionRaised;
            }
        }

        internal object SettingsChangeLock
        {
            get
            {
                return _settingsChangeLock;
            }
        }

        internal QueryStatus Status
        {
            get
            {
                return _status;
            }
            private set
            {
                lock( _settingsChangeLock )
                {
                    _status = value;
                }
            }
        }

        internal InternalPath FullFolderPath
        {
            get
            {
                return _folder.Path;
            }
        }

        /// <summary>
        /// Registers the creating request as the first listener; the status starts as InQueue.
        /// </summary>
        internal FolderContentsQuery( Directory folder, IRefreshRequestResult refreshResult )
        {
            _folder = folder;
            _refreshResults = new List<IRefreshRequestResult>( 1 );
            _refreshResults.Add( refreshResult );
        }

        /// <summary>
        /// Exceptions from Refresh are captured and passed to listeners rather than thrown to the
        /// worker thread.
        /// </summary>
        internal void Process()
        {
            Status = QueryStatus.InProgress;

            try
            {
                _somethingChanged = _folder.Refresh();
            }
            catch( Exception ex )
            {
                _exceptionRaised = ex;
            }
            finally
            {
                // Runs whether or not Refresh threw, so listeners are always released once
                // processing ends.
                Status = QueryStatus.Processed;
                SignalListeners();
            }

        }

        /// <summary>
        /// Runs under the settings lock, so a listener added with AddListener before this point is
        /// signaled. The status is already Processed by then, and RefreshingManager handles later
        /// callers itself.
        /// </summary>
        private void SignalListeners()
        {
            lock( _settingsChangeLock )
            {
                foreach( var listener in _refreshResults )
                {
                    listener.ExceptionRaised = _exceptionRaised;
                    listener.SomethingChanged = _somethingChanged;
                    listener.Refreshed.Set();
                }
            }
        }

        internal void AddListener( IRefreshRequestResult listener )
        {
            lock( _settingsChangeLock )
            {
                _refreshResults.Add( listener );
            }
        }

        /// <summary>
        /// Does nothing if the listener is not registered.
        /// </summary>
        internal void DeleteListener( IRefreshRequestResult listener )
        {
            lock( _settingsChangeLock )
            {
                if( _refreshResults.Contains( listener ) )
                {
                    _refreshResults.Remove( listener );
                }
            }
        }

        /// <summary>
        /// Shows the folder's internal ID, which is the key queries are looked up by.
        /// </summary>
        public override string ToString()
        {
            return _folder.InternalId.ToString();
        }
    }
}
