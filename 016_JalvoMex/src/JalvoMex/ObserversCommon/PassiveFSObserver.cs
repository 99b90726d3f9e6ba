/*
 * Base for passive file-system observers that report to subscribers through three thread-safe
 * events: a one-time active search request for a root's local path, a failure to observe a root,
 * and a request to resume observing one. It also keeps the set of roots whose observation failed.
 * A failure adds the root, and a later observation request removes it. Failure and request
 * notifications run under one lock together with their set update, so those two paths never
 * interleave. The collection overloads repeat the single-root call for each element.
 */
using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.ErrorHandling;
using Utils;

namespace JalvoMex.ObserversCommon
{
    internal abstract class PassiveFSObserver : FSObserver
    {
        protected PassiveFSObserver(ISynchronizationDatabase synchronizationDatabase, IErrorHandler errorHandler, ObserverHelper observerHelper) : base(synchronizationDatabase, errorHandler, observerHelper)
        {
        }

        /// <summary>
        /// Roots that are not being watched. A root that fails twice is stored once, under the
        /// set's equality for ObservedRoot.
        /// </summary>
        private readonly HashSet<ObservedRoot> _unwatchedPaths = new HashSet<ObservedRoot>();

        /// <summary>
        /// Returns the same set instance that failure and request handling change, not a copy; the
        /// lock covers only reading the reference.
        /// </summary>
        protected ICollection<ObservedRoot> UnwatchedPaths
        {
            get
            {
                ICollection<ObservedRoot> result;
                lock (_unwatchedPathsLock)
                {
                    result = _unwatchedPaths;
                }
                return result;
            }
        }

        private readonly object _unwatchedPathsLock = new object();
        #region Active Search events - when subsystem asks observer for active search service
        private readonly ThreadSafeEventWrapper<LocalPathEventArgs> _safeActiveSearchReqestEvent = new ThreadSafeEventWrapper<LocalPathEventArgs>();

        public event EventHandler<LocalPathEventArgs> OneTimeActiveSearchReqest
        {
            add { _safeActiveSearchReqestEvent.AddHandler(value); }
            remove { _safeActiveSearchReqestEvent.RemoveHandler(value); }
        }

        protected void OnActiveSearchRequest(IObservedRoot observedRoot)
        {
            // The time is stamped before the event is raised, so handlers already see the new
            // search time.
            observedRoot.LastActiveSearch = DateTime.Now;
            _safeActiveSearchReqestEvent.Raise(this, new LocalPathEventArgs(observedRoot.LocalPath));
        }

        protected void OnActiveSearchRequest<T>(ICollection<T> observedPaths) where T : ObservedRoot
        {
            foreach (T observedRoot in observedPaths)
            {
                OnActiveSearchRequest(observedRoot);
            }
        }
        #endregion

        #region Task observing failure - when something went wrong during synchronization
        private readonly ThreadSafeEventWrapper<ObservedRootEventArgs> _safeTaskObservingFailedEvent = new ThreadSafeEventWrapper<ObservedRootEventArgs>();

        public event EventHandler<ObservedRootEventArgs> TaskObservingFailed
        {
            add { _safeTaskObservingFailedEvent.AddHandler(value); }
            remove { _safeTaskObservingFailedEvent.RemoveHandler(value); }
        }

        protected void OnTaskObservingFailed(ObservedRoot observedPath)
        {
            lock (_unwatchedPathsLock)
            {
                // Handlers run inside the lock and before the root is added, so during the event
                // the set does not yet contain it.
                _safeTaskObservingFailedEvent.Raise(this, new ObservedRootEventArgs(observedPath));
                _unwatchedPaths.Add(observedPath);
            }
        }

        protected void OnTaskObservingFailed<T>(ICollection<T> observedPaths) where T : ObservedRoot
        {
            // Each element takes the lock separately, so a batch is not atomic as a whole.
            foreach (T observedPath in observedPaths)
            {
                OnTaskObservingFailed(observedPath);
            }
        }
        #endregion

        #region Task observing request - when subsystem try to start observer when it's not working
        private readonly ThreadSafeEventWrapper<ObservedRootEventArgs> _safeTaskObservingRequestEvent = new ThreadSafeEventWrapper<ObservedRootEventArgs>();

        public event EventHandler<ObservedRootEventArgs> TaskObservingRequest
        {
            add { _safeTaskObservingRequestEvent.AddHandler(value); }
            remove { _safeTaskObservingRequestEvent.RemoveHandler(value); }
        }

        protected void OnTaskObservingRequest(ObservedRoot observedPath)
        {
            lock (_unwatchedPathsLock)
            {
                // The root is removed before the event is raised, so request handlers already see
                // it as watched again; an absent root is left as is.
                if (_unwatchedPaths.Contains(observedPath))
                    _unwatchedPaths.Remove(observedPath);

                _safeTaskObservingRequestEvent.Raise(this, new ObservedRootEventArgs(observedPath));
            }
        }

        protected void OnTaskObservingRequest(ICollection<ObservedRoot> observedPaths)
        {
            foreach (var observedRoot in observedPaths)
            {
                OnTaskObservingRequest(observedRoot);
            }
        }
        #endregion
    }
}
