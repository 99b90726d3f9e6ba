/*
 * Lists the users the provider returns from GetUsersSharingWith. Each user gets a child that shows
 * the roots shared with that user. The node has the fixed ID 3 and a localized name.
 */
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.RemoteCommunication;
using Language;
using RalvoRix;

namespace CFS.Nodes.VirtualDirectories
{
    internal class UsersIShareWithDirectory : UserListDirectory
    {
        public UsersIShareWithDirectory( IRemoteDataProvider dataProvider, Cache cache, Directory parent ) :
            base( dataProvider, cache, parent, 
                  (ulong)SpecialDatabaseIds.Null + 3ul, Resource.VD_MySharedFilesDirName ) { }

        /// <summary>
        /// Takes both locks in the shared order before merging the fresh user list into the
        /// children.
        /// </summary>
        protected override bool UpdateContents()
        {
            lock( _snapshotLock )
            {
                lock( _shallowSnapshotLock )
                {
                    return MergeUsers( DataProvider.GetUsersSharingWith() );
                }
            }
        }

        protected override VirtualDirectory GetChildDirectory( string userName )
        {
            return new MyFilesSharedToUserDirectory( DataProvider, _cache, this, userName );
        }
    }
}
