/*
 * Presents, under one user's name, the root entries that the data provider reports as shared with
 * that user. Each such root becomes a child directory.
 */
using System.Collections.Generic;
using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.RemoteCommunication.Exceptions;
using JalraNia.RemoteCommunication.Messages;

namespace CFS.Nodes.VirtualDirectories
{
    internal class MyFilesSharedToUserDirectory : SharedFilesRootDirectory
    {
        internal MyFilesSharedToUserDirectory( IRemoteDataProvider dataProvider, Cache cache, Directory parent, string userName ) :
            base( dataProvider, cache, parent, userName ) {}

        /// <summary>
        /// The user name is this directory's own Name, so the listing is always scoped to the user
        /// this node was built for.
        /// </summary>
        protected override ICollection<IRemoteFileData> GetSharedChildren()
        {
            return DataProvider.GetRootsSharedWithUser( Name );
        }

        /// <summary>
        /// Fetches the shared roots again rather than using a cached list, so the requested child
        /// is resolved against what the provider reports now.
        /// </summary>
        public override FileSystemElement CreateJointChild( string name )
        {
            var roots = DataProvider.GetRootsSharedWithUser( Name );
            foreach( var root in roots )
            {
                // Matching ignores case, so a request for "Docs" finds a root named "docs".
                if( string.Compare( root.Name, name, true ) == 0 )
                {
                    var child = new IBardDirectory( DataProvider, _cache, this, root, true );
                    AddDirectoryInternal( child );
                    return child;
                }
            }
            // Reached when no shared root matches the name, including when the provider returns an
            // empty collection.
            throw new FileSystemElementNotFoundException( "Not found element: " + name );
        }
    }
}
