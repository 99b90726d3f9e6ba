/*
 * A virtual directory named after a user, whose children are that user's shared roots.
 * GetSharedChildren supplies the full list for SharedFilesRootDirectory's refresh, and
 * CreateJointChild fetches one root by name.
 */
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication;
using JalraNia.Utils;

namespace CFS.Nodes.VirtualDirectories
{
    class FilesSharedByUserDirectory : SharedFilesRootDirectory
    {
        public FilesSharedByUserDirectory(IRemoteDataProvider dataProvider,
                                          Cache cache,
                                          Directory parent,
                                          string userName)
            : base(dataProvider, cache, parent, userName)
        {
        }

        protected override ICollection<IRemoteFileData> GetSharedChildren()
        {
            return DataProvider.GetRootsSharedByUser(this.Name);
        }

        public override FileSystemElement CreateJointChild(string name)
        {
            // Name is the user name given to the constructor; the child is always created as a
            // directory marked as shared-with-me.
            IBardDirectory dir = new IBardDirectory(DataProvider, _cache, this, DataProvider.GetRootSharedByUser(Name, name), true);
            AddDirectoryInternal(dir);

            return dir;
        }
    }
}
