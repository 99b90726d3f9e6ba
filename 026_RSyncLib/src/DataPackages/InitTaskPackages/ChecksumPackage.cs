namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Asks for the server's hash of a file; the body is only the file id. The reply is a FileHashPackage.
    /// </summary>
    public class ChecksumPackage : SingleFileOperationPackage
    {
        public ChecksumPackage(RawPackage package) : base(PackageTypes.Checksum, package)
        {
        }

        public ChecksumPackage(long fileId) : base(PackageTypes.Checksum, fileId)
        {
        }
    }
}
