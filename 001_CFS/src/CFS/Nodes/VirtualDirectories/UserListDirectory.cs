/*
 * Base for virtual directories with one subdirectory per user name. Subclasses fetch the current
 * name list inside UpdateContents and pass it to MergeUsers. MergeUsers drops children whose names
 * have disappeared and adds children for new names through GetChildDirectory. Its result tells
 * whether anything changed.
 */
using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.Exceptions;
using Utils;

namespace CFS.Nodes.VirtualDirectories
{
    internal abstract class UserListDirectory : VirtualDirectory
    {
        public UserListDirectory( IRemoteDataProvider dataProvider, Cache cache, Directory parent, ulong internalId, string name ) :
            base( dataProvider, cache, internalId, parent, name ) { }

        /// <summary>
        /// Collects the stale children first and removes them afterwards, so InternalSubdirectories
        /// is not modified while it is being enumerated. Returns true if at least one child was
        /// removed.
        /// </summary>
        private bool RemoveDeleted( ICollection<string> newUserNames )
        {
            var result = false;

            var subdirsToRemove = new List<IDirectory>();

            foreach( var d in InternalSubdirectories )
            {
                if( !newUserNames.Contains( d.Name ) )
                {
                    subdirsToRemove.Add( d );
                    result = true;
                }
            }
            foreach( var d in subdirsToRemove )
            {
                RemoveDirectoryInternal( d );
            }
            return result;
        }

        /// <summary>
        /// Example: the new list is {ann, bob} and the existing children are {bob, cid}. Then cid
        /// is removed, ann is added, bob is kept, and the result is true.
        /// </summary>
        protected bool MergeUsers( ICollection<string> userNames )
        {
            var changed = RemoveDeleted( userNames );
            foreach( var user in userNames )
            {
                // Matches with case-sensitive string equality, so "Ann" and "ann" count as
                // different users here.
                if( InternalSubdirectories.Find( ( IDirectory dir ) =>
                                                dir.Name.Equals( user ) ) == null )
                {
                    AddDirectoryInternal( GetChildDirectory( user ) );
                    changed = true;
                }
            }
            return changed;
        }

        protected abstract VirtualDirectory GetChildDirectory( string userName );

        /// <summary>
        /// Builds and attaches a child for any requested name without checking it against the
        /// provider's user list.
        /// </summary>
        public override FileSystemElement CreateJointChild( string name )
        {
            var child = GetChildDirectory( name );
            AddDirectoryInternal( child );
            return child;
        }
    }
}
