namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Renames a file or folder. Body: the file id, then the new name.
    /// </summary>
    public class ChangeFileNamePackage : SingleFileOperationPackage
    {
        private readonly string newName;

        public ChangeFileNamePackage(RawPackage package) : base(PackageTypes.ChangeFileName, package)
        {
            // Read after the file id that the base constructor consumed.
            newName = package.ReadString();
        }

        public ChangeFileNamePackage(long fileId, string newName) : base(PackageTypes.ChangeFileName, fileId)
        {
            this.newName = newName;
        }

        public string NewName => newName;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteString(newName);
            return package;
        }
    }
}
