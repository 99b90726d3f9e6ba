/*
 * Requests turning version control on for one file. The payload is only the Int64 file id from
 * SingleFileOperationPackage.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.VersionControlPackages
{
    public class TurnOnVersionControlPackage : SingleFileOperationPackage
    {
        public TurnOnVersionControlPackage(RawPackage package) : base(PackageTypes.TurnOnVersionControl, package)
        {
        }

        public TurnOnVersionControlPackage(long fileId) : base(PackageTypes.TurnOnVersionControl, fileId)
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
