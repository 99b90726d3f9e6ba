using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;

namespace JalvoMex
{
    /// <summary>
    /// Decorator class for dictionary. Exclusive access is granted by locking on the collection. <para/>
    /// By default we allow change of type T of the dictionary in this class, so that we can support both electronic 
    /// and real requests for the synchronization roots in both [ObservedRoot and ObservedRootProcessed]
    /// Note that only true ObservedRoot would be useful for us.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class ObservedRootCollection<T> where T : class, IObservedRoot
    {
        private readonly Dictionary<IBardLocalPath, T> _collection;
        private readonly object _collectionLock = new object();

        public ObservedRootCollection()
        {
            _collection = new Dictionary<IBardLocalPath, T>();
        }

        public ObservedRootCollection(Dictionary<IBardLocalPath, T> collection)
        {
            _collection = collection;
        }

        public Dictionary<IBardLocalPath, T> Values { get { return _collection; } }

        public delegate void CollectionAction(Dictionary<IBardLocalPath, T> collection);
        public void DoExclusiveAction(CollectionAction passage)
        {
            lock (_collectionLock)
            {
                passage(_collection);
            }
        }

        /// <summary>
        /// Returns the exact match at once. Otherwise it returns the deepest root that is an
        /// ancestor of the path, or null when none is.
        /// </summary>
        public T GetRootForPath(IBardLocalPath localPath)
        {
            T ret;
            {
                // This locks the dictionary itself, not _collectionLock, so it does not exclude
                // DoExclusiveAction.
                lock (_collection)
                {
                    ret = null;
                    foreach (var observedRoot in _collection.Values)
                    {
                        if (observedRoot.LocalPath == localPath)
                        {
                            return observedRoot;
                        }
                        if (observedRoot.LocalPath.IsAncestorOf(localPath))
                        {
                            // An ancestor of the current candidate is shallower, so the rule as
                            // coded replaces the candidate with the shallower root. Example: with
                            // roots C:\a and C:\a\b and the path C:\a\b\c, the result depends on
                            // enumeration order.
                            if (ret == null || observedRoot.LocalPath.IsAncestorOf(ret.LocalPath))
                            {
                                ret = observedRoot;
                            }
                        }
                    }
                }
            }
            return ret;
        }
    }
}
