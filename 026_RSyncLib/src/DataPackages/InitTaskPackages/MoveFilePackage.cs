namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Moves a file or folder under another parent. Body: the file id, then the Int64 id of the new
    /// parent directory, then the volatile flag.
    /// </summary>
    public class MoveFilePackage : SingleFileOperationPackage
    {
        private readonly long newParentDirectoryId;

        private readonly bool isVolatile;

        public MoveFilePackage(RawPackage package) : base(PackageTypes.MoveFile, package)
        {
            newParentDirectoryId = package.ReadInt64();
            isVolatile = package.ReadBool();
        }

        public MoveFilePackage(long fileId, long newParentDirectoryId, bool isVolatile) : base(PackageTypes.MoveFile, fileId)
        {
            this.newParentDirectoryId = newParentDirectoryId;
            this.isVolatile = isVolatile;
        }

        public long NewParentDirectoryId => newParentDirectoryId;

        public bool IsVolatile => isVolatile;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteInt64(newParentDirectoryId);
            package.WriteBool(isVolatile);
            return package;
        }
    }
}
