using System.Collections.Generic;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Removes every stored earlier version of the given files; the layout comes wholly from
    /// BaseDeleteFilesPackage.
    /// </summary>
    public class DeleteAllPreviousVersionsPackage : BaseDeleteFilesPackage
    {
        public DeleteAllPreviousVersionsPackage(RawPackage package) : base(PackageTypes.DeleteAllPreviousVersions, package)
        {
        }

        public DeleteAllPreviousVersionsPackage(ICollection<long> fileIds) : base(PackageTypes.DeleteAllPreviousVersions, fileIds)
        {
        }
    }
}
