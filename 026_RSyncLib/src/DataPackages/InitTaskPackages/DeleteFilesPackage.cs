using System.Collections.Generic;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Deletes the given files; the body is the id list of BaseDeleteFilesPackage.
    /// </summary>
    public class DeleteFilesPackage : BaseDeleteFilesPackage
    {
        public DeleteFilesPackage(RawPackage package) : base(PackageTypes.DeleteFiles, package)
        {
        }

        public DeleteFilesPackage(ICollection<long> fileIds) : base(PackageTypes.DeleteFiles, fileIds)
        {
        }
    }
}
