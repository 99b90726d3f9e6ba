/*
 * A four-member subset of queries. IUserQueriesFacade extends it and redeclares the same
 * signatures, so one public method of each signature in an implementing class satisfies both
 * interfaces.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;

namespace JalraNia.HighLevelLogic
{
    public interface ISimplifiedUserQueriesFacade
    {
        // metody niezbedne do obslugi menu rozszerzen powloki
        IFileSystemHandle ObtainFileSystemHandle(IBardVisualRemotePath remotePath);
        void NotifyChangeInNotSharingParent(IBardVisualRemotePath remotePath);
        TwoWayStatus GetTwoWayStatus(IBardVisualRemotePath remotePath);
        TwoWayStatus GetTwoWayStatus(IBardLocalPath localPath);
    }
}
