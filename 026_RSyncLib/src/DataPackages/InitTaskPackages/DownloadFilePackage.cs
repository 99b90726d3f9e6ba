namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Asks for the current content of a file; the body is only the file id.
    /// </summary>
    public class DownloadFilePackage : SingleFileOperationPackage
    {
        public DownloadFilePackage(RawPackage package) : base(PackageTypes.DownloadFile, package)
        {
        }

        public DownloadFilePackage(long fileId) : base(PackageTypes.DownloadFile, fileId)
        {
        }
    }
}
