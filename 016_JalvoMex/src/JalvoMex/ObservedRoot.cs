/*
 * State of one synchronization root on the local drive. Update resolves the database root node and
 * file filter for LocalPath, and UpdateWithCache also loads a cache of elements under the remote
 * target. Both serialize on _cacheLock. Pending synchronization requests live in a separate list
 * under _requestsLock. Adding a request drops and disposes it when an existing one makes it
 * redundant.
 */
using System;
using System.Collections.Generic;
using JalvoMex.ObserversCommon;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;
using Utils;

namespace JalvoMex
{
    internal class ObservedRoot : IObservedRoot
    {

        private readonly List<ISynchronizationRequest> _synchronizationRequests = new List<ISynchronizationRequest>(); 
        /// <summary>
        /// Separate locks let requests be added or removed while a database refresh holds
        /// _cacheLock.
        /// </summary>
        private readonly object _requestsLock = new object();
        private readonly object _cacheLock = new object();

        [NonSerialized]
        protected readonly ISynchronizationDatabase _synchronizationDatabase; 

        [NonSerialized]
        private readonly ILoggedUserContext _loggedUserContext; 

        private IBardLocalPath _localPath;
        public IBardLocalPath LocalPath { get { return _localPath; } set { _localPath = value; } }
        public ISynchronizationRoot RootNode { get; private set; }
        public IFileFilter FileFilter { get; private set; }

        public IElementsCache ElementsCache { get; private set; }

        public DateTime LastActiveSearch { get; set; }
        public bool AcceptedByWatcher { get; set; }

        /// <summary>
        /// Only the database is checked for null. LastActiveSearch starts at DateTime.MinValue,
        /// earlier than any real time.
        /// </summary>
        internal ObservedRoot(ISynchronizationDatabase synchronizationDatabase,
                              IBardLocalPath localPath, ILoggedUserContext loggedUserContext)
        {
            if (synchronizationDatabase == null)
                throw new ArgumentNullException("synchronizationDatabase");
            _loggedUserContext = loggedUserContext; 
            LastActiveSearch = DateTime.MinValue;
            AcceptedByWatcher = false;
            _synchronizationDatabase = synchronizationDatabase;
            _localPath = localPath;
        }


        /// <summary>
        /// Given the local path that root already has, update all the properties related to databases to their actual states.
        /// That includes getting rid of all cached versions of root node, synchronizing it to the database and updating filter.
        /// Moreover it search locks down whole object as long as this operation takes to complete.
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            lock (_cacheLock)
            {
                try
                {
                    RootNode = _synchronizationDatabase.FindParentRootNode(LocalPath);
                    // When no root node is found, RootNode becomes null but FileFilter keeps its
                    // previous value.
                    if (RootNode == null) return false;

                    FileFilter = _synchronizationDatabase.GetFilter(RootNode);
                    return true;
                }
                catch (ElementNotFoundException)
                {
                    // A missing element is a normal false result and is not logged. Other
                    // exceptions are logged before returning false.
                    return false;
                }
                catch (Exception ex)
                {
                    Logger.WriteException(_loggedUserContext, ex);
                    return false;
                }
            }
        }

        public bool UpdateWithCache(bool cacheElements = true)
        {
            // Update takes _cacheLock again on the same thread. Monitor locks are reentrant, so
            // this does not deadlock.
            lock (_cacheLock)
            {
                try
                {
                    if (!Update()) return false;
                    // cacheElements is passed negated to GetAllElementBelowCached. When Update
                    // fails, ElementsCache keeps its earlier value.
                    ElementsCache = _synchronizationDatabase.GetAllElementBelowCached(RootNode.TargetRemotePath, !cacheElements);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.WriteException(_loggedUserContext, ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Exposed so callers can hold the same lock while enumerating SynchronizationRequests.
        /// </summary>
        public object SynchronizationRequestLock { get { return _requestsLock; } }
        public System.Collections.Generic.ICollection<ISynchronizationRequest> SynchronizationRequests
        {
            get
            {
                // The lock covers only reading the reference. The returned list is the live one,
                // so enumerating it needs SynchronizationRequestLock.
                ICollection<ISynchronizationRequest> ret;
                lock (_requestsLock)
                {
                    ret = _synchronizationRequests;
                }
                return ret;
            }
        }
        public void AddSynchronizationRequest(ISynchronizationRequest request)
        {
            lock(_requestsLock)
            {
            	// Compares each existing request against the new one via
            	// existing.IsRedundantTo(new). The first match makes the new request redundant.
            	var found = _synchronizationRequests.Find(req => req.IsRedundantTo(request));
                var emptyRequest = found == null;

                if (emptyRequest)
                {
                    _synchronizationRequests.Add(request);
                }
                else
                {
                    // The caller's request is disposed when redundant, so the caller cannot use it
                    // after this call.
                    request.Dispose();
                }
            }
        }

        /// <summary>
        /// Does not dispose the request. Removing a request that is not in the list has no effect.
        /// </summary>
        public void RemoveSynchronizationRequest(ISynchronizationRequest request)
        {
            lock (_requestsLock)
            {
                _synchronizationRequests.Remove(request);
            }
        }
    }
}
