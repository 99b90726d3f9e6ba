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
            lock (_collection)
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
                // This locks the dictionary itself, as DoExclusiveAction does, so the two
                // exclude each other.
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
                            // A descendant of the current candidate is deeper, so it replaces
                            // the candidate. Example: with roots C:\a and C:\a\b and the path
                            // C:\a\b\c, the result is C:\a\b whatever the enumeration order.
                            if (ret == null || ret.LocalPath.IsAncestorOf(observedRoot.LocalPath))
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
