/*
 * Base for a singly linked chain of file-system observers that share the work of watching
 * synchronization roots. AddSynchronizationRoot stops at the first link that accepts a root.
 * Removal, version changes and SynchronizeNow visit every link from the head onward. Each link
 * keeps its roots in a dictionary guarded by _observedPathsLock. Subclasses react through the
 * OnElementAdded, OnElementRemoved and OnSynchronizeNow hooks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JalvoMex.ObserversCommon;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.ErrorHandling;
using JalraNia.HighLevelLogic.GUI;

namespace JalvoMex
{
    /// <summary>
    /// Wraps one extra synchronization request for delivery through an event.
    /// </summary>
    internal class SynchronizationRequestEventArgs : EventArgs
    {
        public ISynchronizationRequest AdditionalRequest { get; private set; }
        public SynchronizationRequestEventArgs(ISynchronizationRequest additionalRequest)
        {
            AdditionalRequest = additionalRequest;
        }
    }

    internal abstract class FSObserver
    {
        /// <summary>
        /// Map from local path to an observed root. 
        /// How observers manage their roots depends on the observer - 
        /// each root can be checked on events, periodically or not at all.
        /// After deletion of a root observers need to be informed so that they may remove such a root.
        /// </summary>
        private readonly Dictionary<IBardLocalPath, ObservedRoot> _observedPaths = new Dictionary<IBardLocalPath, ObservedRoot>();

        /// <summary>
        /// Lock object for the _observedPaths dictionary. 
        /// protected because Watcher might want to iterate over the list.
        /// </summary>
        protected object _observedPathsLock = new object();

        private readonly ISynchronizationDatabase _synchronizationDatabase;
        private readonly IErrorHandler _errorHandler;
        private readonly ObserverHelper _observerHelper;

        /// <summary>
        /// Invoked on every link by SynchronizeNow, head first.
        /// </summary>
        protected abstract void OnSynchronizeNow(IBardLocalPath localPathToElement, ITransferGroup transferGroup);
        /// <summary>
        /// Decides whether this link takes a root or passes it on to Next.
        /// </summary>
        protected abstract bool CanObserve(ObservedRoot localPath);

        /// <summary>
        /// The next link in the chain. A null Next ends forwarding, and a root no link accepts is
        /// then dropped.
        /// </summary>
        public FSObserver Next { get; set; }

        protected delegate void ObservedRootAction(ObservedRoot observedRoot);
        /// <summary>
        /// The action runs while the lock is held. Threads adding or removing roots wait until
        /// every root has been visited.
        /// </summary>
        protected void OnAllObservedRoots(ObservedRootAction passage)
        {
            //This will block!
            lock (_observedPathsLock)
            {
                foreach (var observedRoot in _observedPaths.Values)
                {
                    passage(observedRoot);
                }
            }
        }

        /// <summary>
        /// EmptyFSObserver relies on this constructor. Database, error handler and helper then stay
        /// null.
        /// </summary>
        protected FSObserver() { }

        #region protected fields
        protected ISynchronizationDatabase SynchronizationDatabase
        {
            get { return _synchronizationDatabase; }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. Access through it is guarded only if the caller
        /// takes _observedPathsLock.
        /// </summary>
        public IDictionary<IBardLocalPath, ObservedRoot> ObservedPaths
        {
            get { return _observedPaths; }
        }

	    public ObserverHelper ObserverHelper { get { return _observerHelper; } }

        protected IErrorHandler ErrorHandling
        {
            get { return _errorHandler; }
        }
        #endregion
        #region Protected constructors
        protected FSObserver(ISynchronizationDatabase synchronizationDatabase, IErrorHandler errorHandler,
                             ObserverHelper observerHelper)
        {
            if (synchronizationDatabase == null)
                throw new ArgumentNullException("synchronizationDatabase");
            if (errorHandler == null)
                throw new ArgumentNullException("errorHandler");
            if (observerHelper == null)
                throw new ArgumentNullException("observerHelper");

            _synchronizationDatabase = synchronizationDatabase;
            _errorHandler = errorHandler;
            _observerHelper = observerHelper;
        }
        #endregion

        #region Public methods

        public virtual void OnVersionChange(int oldVersion)
        {
            
        }

        /// <summary>
        /// Every link's OnVersionChange runs, in chain order.
        /// </summary>
        public void ChangeVersion(int oldVersion)
        {
            OnVersionChange(oldVersion);
            if (Next != null)
            {
                Next.ChangeVersion(oldVersion);
            }
        }

        public void AddSynchronizationRoot(ObservedRoot observedRoot, bool userNewRoot)
        {
            // A root already held here is forwarded to Next as well, so it may be taken by a later
            // link. OnElementAdded runs after the lock is released.
            if (CanObserve(observedRoot) && !_observedPaths.ContainsKey(observedRoot.LocalPath))
            {
                lock (_observedPathsLock)
                {
                    _observedPaths.Add(observedRoot.LocalPath, observedRoot);
                }
                OnElementAdded(observedRoot.LocalPath, userNewRoot);
            }
            else
            {
                if (Next != null)
                    Next.AddSynchronizationRoot(observedRoot, userNewRoot);
            }
        }

        /// <summary>
        /// Removes the path from this link and, unless onlyFromThisObserver is set, from every
        /// later link. The recursive call uses the default false. OnElementRemoved fires only on
        /// links that actually held the path, outside the lock.
        /// </summary>
        public void RemoveSynchronizationRoot(IBardLocalPath localPathToElement, bool onlyFromThisObserver = false)
        {
            var hasObserved = false;
            lock (_observedPathsLock)
            {
                if (_observedPaths.ContainsKey(localPathToElement))
                {
                    _observedPaths.Remove(localPathToElement);
                    hasObserved = true;
                }
            }

            if (hasObserved)
            {
                OnElementRemoved(localPathToElement);
            }
            if (Next != null && !onlyFromThisObserver)
            {
                Next.RemoveSynchronizationRoot(localPathToElement);
            }
        }

        public void SynchronizeNow(IBardLocalPath localPathToElement, ITransferGroup transferGroup)
        {
            OnSynchronizeNow(localPathToElement, transferGroup);
            if (Next != null) Next.SynchronizeNow(localPathToElement, transferGroup);
        }

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual void EnqueueRequests(IBardLocalPath localPath, GuiProviderContext guiCtx)
        {
        }

        /// <summary>
        /// Defaults to true. EmptyFSObserver overrides it to false.
        /// </summary>
        public virtual bool ShouldBeStarted { get { return true; } }
        #endregion
        #region Private and protected methods
        protected virtual void OnElementAdded(IBardLocalPath localPathToElement, bool userNewRoot)
        {
        }

        protected virtual void OnElementRemoved(IBardLocalPath localPathToElement)
        {
        }
        #endregion
    }
}
