/*
 * Requests turning version control off for one file. The payload is only the Int64 file id from
 * SingleFileOperationPackage.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.VersionControlPackages
{
    public class TurnOffVersionControlPackage : SingleFileOperationPackage
    {
        public TurnOffVersionControlPackage(RawPackage package) : base(PackageTypes.TurnOffVersionControl, package)
        {
        }

        public TurnOffVersionControlPackage(long fileId) : base(PackageTypes.TurnOffVersionControl, fileId)
        {
        }

        internal override RawPackage GetRawPackage()
        {
            // Adds nothing to the base layout, so the package is the type header plus eight id
            // bytes.
            var package = base.GetRawPackage();
            return package;
        }
    }
}
