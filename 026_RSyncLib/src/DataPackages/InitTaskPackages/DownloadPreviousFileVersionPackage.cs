namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Asks for a stored earlier version of a file. Body: the file id, then the Int64 version id.
    /// </summary>
    public class DownloadPreviousFileVersionPackage : SingleFileOperationPackage
    {
        private readonly long versionId;

        public DownloadPreviousFileVersionPackage(RawPackage package) : base(PackageTypes.DownloadPreviousFileVersion, package)
        {
            versionId = package.ReadInt64();
        }

        public DownloadPreviousFileVersionPackage(long fileId, long versionId) : base(PackageTypes.DownloadPreviousFileVersion, fileId)
        {
            this.versionId = versionId;
        }

        public long VersionId => versionId;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteInt64(versionId);
            return package;
        }
    }
}
