/*
 * Builds the top of the virtual tree: a node with a fixed ID and three children. The children are
 * the provider's real root directory and the two sharing views. The contents are filled once in
 * the constructor. After that, Refresh reports no change, and any lookup of a child name not
 * already present fails.
 */
using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.RemoteCommunication;
using CFS.Exceptions;
using Language;
using RalvoRix;
using RalvoRix.Paths;

namespace CFS.Nodes.VirtualDirectories
{
    internal class RootDirectory: VirtualDirectory
    {
        /// <summary>
        /// The ID is Null plus 1, that is 1. It has no parent and no name, which marks it as the
        /// tree's top.
        /// </summary>
        public RootDirectory( IRemoteDataProvider dataProvider, Cache cache ) :
            base( dataProvider, cache, (ulong)SpecialDatabaseIds.Null + 1ul, null, null )
        {
            UpdateContents();
            // Set after UpdateContents has filled the children, so that the fill is not treated as
            // a pending refresh.
            LastRefreshTime = DateTime.MaxValue;
        }

        protected override bool UpdateContents()
        {
            // Takes the snapshot lock before the shallow snapshot lock. This is the same order
            // used by the other UpdateContents overrides, and keeping it avoids deadlock between
            // them.
            lock( _snapshotLock )
            {
                lock( _shallowSnapshotLock )
                {
                    var rootDir = new IBardDirectory( DataProvider, _cache, this,
                                                   DataProvider.GetRootDirectory(), false );

                    // The real root must receive ID 4 (Null plus 4). IDs 1 to 3 belong to this
                    // node and the two sharing views, so any other value means the ID sequence is
                    // out of step.
                    if( (long)rootDir.InternalId != (long)SpecialDatabaseIds.Null + 4L )
                    {
                        throw new InvalidOperationException( "First Internal ID not OK. Got: " + rootDir.InternalId + " Expected: " + ((long)SpecialDatabaseIds.Null + 4L) );
                    }

                    AddDirectoryInternal( rootDir );
                    AddDirectoryInternal( new UsersIShareWithDirectory( DataProvider, _cache, this ) );
                    AddDirectoryInternal( new UsersSharingWithMeDirectory( DataProvider, _cache, this ) );

                    // Always reports no change, even on the first fill.
                    return false;
                }
            }
        }

        public override bool Refresh()
        {
            return false;
        }

        public override FileSystemElement CreateJointChild( string name )
        {
            // Every child of the root is created up front, so any name not already present is
            // reported as missing, with its full path.
            throw new FileSystemElementNotFoundException( BuildPath().Combine( name ) );
        }

        public override IBardVisualRemotePath BuildPath()
        {
            return IBardVisualRemotePath.Wrap( IBardVisualRemotePath.FullPrefix );
        }
    }
}
