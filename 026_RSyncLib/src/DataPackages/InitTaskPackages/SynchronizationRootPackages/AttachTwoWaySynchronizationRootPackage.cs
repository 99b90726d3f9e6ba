namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    /// <summary>
    /// Attaches this computer to an existing two-way synchronization root; the body is only the element id.
    /// </summary>
    public class AttachTwoWaySynchronizationRootPackage : SingleFileOperationPackage
    {
        public AttachTwoWaySynchronizationRootPackage(RawPackage package) : base(PackageTypes.AttachTwoWaySynchronizationRoot, package)
        {
        }

        public AttachTwoWaySynchronizationRootPackage(long fileId) : base(PackageTypes.AttachTwoWaySynchronizationRoot, fileId)
        {
        }
    }
}
