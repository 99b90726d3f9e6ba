using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;

namespace WelvoDor.DataElements
{
    /// <summary>
    /// Serves element lookups by remote path, local path and direct children, either from maps
    /// filled once at construction or, when caching is off, straight from the database.
    /// </summary>
    class ElementsCache: IElementsCache
    {
        private readonly ISynchronizationDatabase _database;
        private readonly bool _dontCacheElements;
        
        //For performance reasons we will cache all remote elements below given path in memory. Idea is that we may be 
        //often check whether given remote path is in db, and because queries are slow, caching is propably better strategy

        //for now we wont remove any data from cache even if we do this on database, assuming that operations on db and gui can
        //never crash applcation in middle. None of commited operations would follow rollback
        private readonly IDictionary<IBardVisualRemotePath, ISynchronizedElement> _cacheByRemote =
            new Dictionary<IBardVisualRemotePath, ISynchronizedElement>();

        /// <summary>
        /// Holds only the remote key, so a local lookup always goes through _cacheByRemote and both
        /// maps have to stay in step.
        /// </summary>
        private readonly IDictionary<IBardLocalPath, IBardVisualRemotePath> _cacheBylocal =
            new Dictionary<IBardLocalPath, IBardVisualRemotePath>();

        public ElementsCache(ISynchronizationDatabase database, IBardVisualRemotePath remotePath, bool dontCacheElements=false)
        {
            _database = database;
            _dontCacheElements = dontCacheElements;
            // Maps are filled once here and never updated, so records written to the database
            // afterwards are not visible through the cache.
            if (!dontCacheElements)
            {
                ICollection<ISynchronizedElement> synchronizedElements = _database.GetAllElementBelow(remotePath);
                foreach (ISynchronizedElement element in synchronizedElements)
                {
                    // Dictionary.Add throws on a duplicate key, so two records with the same
                    // remote or local path make construction fail.
                    _cacheByRemote.Add(element.RemotePath, element);
                    _cacheBylocal.Add(element.LocalPath, element.RemotePath);
                }
            }
        }
        public bool TryGetElementData(IBardVisualRemotePath remotePathToElement, out ISynchronizedElement elementInDB)
        {
            // With caching on, a miss is final and the database is never asked.
            if (!_dontCacheElements)
            {
                //check if it is in the cache. If it is not, we are sure that it isn't also in database (unless database works improperly)
                if (_cacheByRemote.ContainsKey(remotePathToElement))
                {
                    elementInDB = _cacheByRemote[remotePathToElement];
                    return true;
                }
                elementInDB = null;
                return false;
            }

            // With caching off, every lookup goes to the database.
            return _database.TryGetElementData(remotePathToElement, out elementInDB);
        }

        public bool TryGetElementData(IBardLocalPath localPathToElement, out ISynchronizedElement elementInDB)
        {
            if (!_dontCacheElements)
            {
                //check if it is in the cache. If it is not, we are sure that it isn't also in database (unless database works improperly)
                if (_cacheBylocal.ContainsKey(localPathToElement))
                {
                    // Two-step lookup: local path to remote path, then remote path to element.
                    elementInDB = _cacheByRemote[_cacheBylocal[localPathToElement]];
                    return true;
                }
                elementInDB = null;
                return false;
            }

            return _database.TryGetElementData(localPathToElement, out elementInDB);
        }

        public IEnumerable<ISynchronizedElement>TryGetChildElements(IBardVisualRemotePath parentPath)
        {
            // With caching off the elements below the parent are read from the database.
            IEnumerable<ISynchronizedElement> candidates = _dontCacheElements
                ? (IEnumerable<ISynchronizedElement>)_database.GetAllElementBelow(parentPath)
                : _cacheByRemote.Values;
            foreach (ISynchronizedElement element in candidates)
            {
                IBardVisualRemotePath candidatePath = element.RemotePath;
                // Direct children only: with parent a/b, a/b/c passes (3 - 2 = 1) but a/b/c/d
                // does not (4 - 2 = 2).
                if(parentPath.IsAncestorOf(candidatePath) && candidatePath.Elements.Length - parentPath.Elements.Length == 1)
                    yield return element;
            }
        }

        /// <summary>
        /// Reads only the cache, so with caching off this is always empty.
        /// </summary>
        public IEnumerable<IBardVisualRemotePath> GetRemotePaths()
        {
            foreach (IBardVisualRemotePath synchronizedElement in _cacheByRemote.Keys)
            {
                yield return synchronizedElement;
            }
        }
    }
}
