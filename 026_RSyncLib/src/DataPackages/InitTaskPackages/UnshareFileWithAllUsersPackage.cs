namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Stops sharing a file with every user; the body is only the file id.
    /// </summary>
    public class UnshareFileWithAllUsersPackage : SingleFileOperationPackage
    {
        public UnshareFileWithAllUsersPackage(RawPackage package) : base(PackageTypes.UnshareFileWithAllUsers, package)
        {
        }

        public UnshareFileWithAllUsersPackage(long fileId) : base(PackageTypes.UnshareFileWithAllUsers, fileId)
        {
        }
    }
}
