namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Opens a download of a file read by parts through FilePartRequestPackage; the body is only the file id.
    /// </summary>
    public class DownloadFileByPartsPackage : SingleFileOperationPackage
    {
        public DownloadFileByPartsPackage(RawPackage package) : base(PackageTypes.DownloadFileByParts, package)
        {
        }

        public DownloadFileByPartsPackage(long fileId) : base(PackageTypes.DownloadFileByParts, fileId)
        {
        }
    }
}
