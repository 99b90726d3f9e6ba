/*
 * Decorator over an ObservedRoot that forwards every member to it, so the wrapper and the
 * underlying root share one state. Setters write through to the wrapped root. Update and
 * UpdateWithCache rely on the wrapped root's own locking.
 */
using System;
using JalvoMex.ObserversCommon;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;

namespace JalvoMex
{
    internal class ObservedRootProcessed : IObservedRoot
    {
        private readonly ObservedRoot _decoratedRoot;

        public ObservedRoot UnderlyingRoot
        {
            get { return _decoratedRoot; }
        }

        /// <summary>
        /// The wrapped root is not checked for null, so a null argument fails only on first member
        /// access.
        /// </summary>
        public ObservedRootProcessed(ObservedRoot observedRoot)
        {
            _decoratedRoot = observedRoot;
        }

        public IBardLocalPath LocalPath
        {
            get { return _decoratedRoot.LocalPath; }
            // Writes the path into the shared root, so every holder of that ObservedRoot sees the
            // change.
            set { _decoratedRoot.LocalPath = value; }
        }

        //This directly from decorated root - public properties do not need locking
        public ISynchronizationRoot RootNode { get { return _decoratedRoot.RootNode; } }
        public IFileFilter FileFilter { get { return _decoratedRoot.FileFilter; } }
        public IElementsCache ElementsCache { get { return _decoratedRoot.ElementsCache; } }
        public DateTime LastActiveSearch { get { return _decoratedRoot.LastActiveSearch; } set { _decoratedRoot.LastActiveSearch = value; } }
        public bool AcceptedByWatcher { get { return _decoratedRoot.AcceptedByWatcher; } set { _decoratedRoot.AcceptedByWatcher = value; } }
        public object SynchronizationRequestLock { get { return _decoratedRoot.SynchronizationRequestLock; } }
        public void AddSynchronizationRequest(ISynchronizationRequest request)
        {
            _decoratedRoot.AddSynchronizationRequest(request);
        }
        public void RemoveSynchronizationRequest(ISynchronizationRequest request)
        {
            _decoratedRoot.RemoveSynchronizationRequest(request);
        }

        //But this not, because it must be locked to remain the true intent and purpose of the original object.
        public bool Update()
        {
            // Locking happens inside the wrapped root. Calls through any wrapper of the same root
            // are serialized on its _cacheLock.
            return _decoratedRoot.Update();
        }
        public bool UpdateWithCache(bool cacheElements)
        {
            return _decoratedRoot.UpdateWithCache(cacheElements);
        }
    }
}
