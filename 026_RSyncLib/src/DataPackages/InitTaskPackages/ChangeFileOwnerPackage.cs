namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Hands a file or folder over to the owner named by the path. Body: the file id, then the path.
    /// </summary>
    public class ChangeFileOwnerPackage : SingleFileOperationPackage
    {
        private readonly string newPath;

        public ChangeFileOwnerPackage(RawPackage package) : base(PackageTypes.ChangeFileOwner, package)
        {
            // Read after the file id that the base constructor consumed.
            newPath = package.ReadString();
        }

        public ChangeFileOwnerPackage(long fileId, string newPath) : base(PackageTypes.ChangeFileOwner, fileId)
        {
            this.newPath = newPath;
        }

        public string NewPath => newPath;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteString(newPath);
            return package;
        }
    }
}
