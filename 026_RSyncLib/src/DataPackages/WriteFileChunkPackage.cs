/*
 * Sends a file chunk under the WriteFile type. Reading and writing are done entirely by
 * BaseFileChunkPackage.
 */
namespace RSyncLib.DataPackages
{
    public class WriteFileChunkPackage : BaseFileChunkPackage
    {
        public WriteFileChunkPackage(RawPackage package) : base(PackageTypes.WriteFile, package)
        {
        }

        public WriteFileChunkPackage(byte[] data) : base(PackageTypes.WriteFile, data)
        {
        }

        internal override RawPackage GetRawPackage()
        {
            return GetBaseRawPackage();
        }
    }
}
