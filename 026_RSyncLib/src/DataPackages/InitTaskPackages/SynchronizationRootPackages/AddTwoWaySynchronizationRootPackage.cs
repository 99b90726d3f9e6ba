namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    /// <summary>
    /// Makes an element a new two-way synchronization root; the body is only the element id.
    /// </summary>
    public class AddTwoWaySynchronizationRootPackage : SingleFileOperationPackage
    {
        public AddTwoWaySynchronizationRootPackage(RawPackage package) : base(PackageTypes.AddTwoWaySynchronizationRoot, package)
        {
        }

        public AddTwoWaySynchronizationRootPackage(long fileId) : base(PackageTypes.AddTwoWaySynchronizationRoot, fileId)
        {
        }
    }
}
