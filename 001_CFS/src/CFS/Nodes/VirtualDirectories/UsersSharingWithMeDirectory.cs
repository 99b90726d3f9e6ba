/*
 * Lists the users the provider returns from GetUsersSharingBy. Each user gets a child that shows
 * that user's shared files. The node has the fixed ID 2 and a localized name.
 */
using Utils;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.RemoteCommunication;
using Language;
using RalvoRix;

namespace CFS.Nodes.VirtualDirectories
{
    internal class UsersSharingWithMeDirectory : UserListDirectory
    {
        public UsersSharingWithMeDirectory( IRemoteDataProvider dataProvider, Cache cache, Directory parent ) :
            base( dataProvider, cache, parent,
                  (ulong)SpecialDatabaseIds.Null + 2ul, Resource.VD_OthersSharedFilesDirName ) { }

        /// <summary>
        /// Takes both locks in the shared order, then returns whether merging the fresh user list
        /// changed the children.
        /// </summary>
        protected override bool UpdateContents()
        {
            lock( _snapshotLock )
            {
                lock( _shallowSnapshotLock )
                {
                    return MergeUsers( DataProvider.GetUsersSharingBy() );
                }
            }
        }

        protected override VirtualDirectory GetChildDirectory( string userName )
        {
            return new FilesSharedByUserDirectory( DataProvider, _cache, this, userName );
        }
    }
}
