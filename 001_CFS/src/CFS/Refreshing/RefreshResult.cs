using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using System.Threading;

namespace CFS.Refreshing
{
    /// <summary>
    /// A class used by the CachedFileSystem to write the result of a refresh operation.
    /// </summary>
    public class RefreshResult : IRefreshRequestResult
    {
        private readonly ManualResetEvent _eventRefreshResult;
        private bool _wasIgnored;


        private System.Exception _refreshException;

        /// <summary>
        /// Indicates if something changed due to version checking
        /// </summary>
        private bool _somethingChanged;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="refreshed">The event to signal when the refresh is done.</param>
        public RefreshResult(ManualResetEvent refreshed)
        {
            // The event is stored as given, not created; it is signalled by whoever owns this
            // result, not by this class.
            this._eventRefreshResult = refreshed;
        }

        /// <summary>
        /// Ctor with an event of its own, not signalled.
        /// </summary>
        public RefreshResult()
            : this(new ManualResetEvent(false))
        {
        }

        /// <summary>
        /// Returns the associated event. 
        /// </summary>
        public ManualResetEvent Refreshed
        {
            get { return this._eventRefreshResult; }
        }


        /// <summary>
        /// Returns null if no exception has been raised during the last refresh operation.
        /// </summary>
        public System.Exception ExceptionRaised
        {
            get { return this._refreshException; }
            // No synchronisation is done here; readers rely on the Refreshed event for ordering
            // with the writer.
            set
            {
                this._refreshException = value;
            }
        }


        /// <summary>
        /// Flag returned to the caller, indicating if the refresh request has been ignored.
        /// It can never be true if the refresh has been requested synchronously.
        /// </summary>
        public bool WasIgnored
        {
            get { return this._wasIgnored; }
            set { this._wasIgnored = value; }
        }

        /// <summary>
        /// Flag returned to the caller, indicating if something changed in the cache
        /// </summary>
        /// <remarks>
        /// It is true also if the refresh request has been ignored, because the request process 
        /// may have ignored it because the request has already been made but not yet processed.
        /// In this way the caller is warned of a change in process.
        /// When a refresh request is ignored it is also ignored in the setting of the flag, 
        /// and in such case this flag preserves its previous value.
        /// </remarks>
        public bool SomethingChanged
        {
            get { return this._somethingChanged;  }
            set { this._somethingChanged = value; }
        }
    }
}
