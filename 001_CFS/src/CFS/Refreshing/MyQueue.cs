/*
 * Holds pending folder refresh queries in arrival order, in a plain list that lets items be looked
 * up and removed by folder as well as dequeued. It does no locking of its own, so callers must
 * serialize access; FolderContentsQueriesQueue does this with the monitor of its MyQueue instance.
 */
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using RalvoRix.Paths;

namespace CFS.Refreshing
{
    internal class MyQueue
    {
        private readonly List<FolderContentsQuery> _refreshes;

        public bool IsEmpty
        {
            get
            {
                return _refreshes.Count == 0;
            }
        }

        public MyQueue()
        {
            _refreshes = new List<FolderContentsQuery>();
        }

        // remove all children of item
        public IEnumerable<FolderContentsQuery> RemoveRelated( ulong lastItemId )
        {
            var result = _refreshes.FindAll( query => query.FullFolderPath.IdPath.Contains( lastItemId ) );
            foreach( var item in result )
            {
                _refreshes.Remove( item );
            }
            return result;
        }

        public FolderContentsQuery Remove( InternalPath path )
        {
            // Returns null if no query has an equal path, because List.Remove of null then just
            // returns false.
            var query = _refreshes.Find( q => q.FullFolderPath == path );
            _refreshes.Remove( query );
            return query;
        }

        public void Enqueue( FolderContentsQuery query )
        {
            _refreshes.Add( query );
        }

        /// <summary>
        /// Returns null rather than throwing when empty; the worker relies on this after a pulse
        /// with nothing pending.
        /// </summary>
        public FolderContentsQuery Dequeue()
        {
            if( _refreshes.Count == 0 )
            {
                return null;
            }

            var query = _refreshes[ 0 ];
            _refreshes.RemoveAt( 0 );
            return query;
        }

        /// <summary>
        /// Finds the first pending query whose folder's last path ID matches, or null if there is
        /// none.
        /// </summary>
        public FolderContentsQuery GetQuery( ulong lastItemInPathId )
        {
            return _refreshes.Find( query => query.FullFolderPath.Last == lastItemInPathId );
        }
    }
}
