namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Shares a file with a user. Body: the file id, the user's login, then the read and write
    /// rights.
    /// </summary>
    public class ShareFileWithUserPackage : SingleFileOperationPackage
    {
        private readonly string userLogin;
        private readonly bool read;
        private readonly bool write;

        public ShareFileWithUserPackage(RawPackage package) : base(PackageTypes.ShareFileWithUser, package)
        {
            // Read after the file id that the base constructor consumed.
            userLogin = package.ReadString();
            read = package.ReadBool();
            write = package.ReadBool();
        }

        public ShareFileWithUserPackage(long fileId, string userLogin, bool read, bool write) : base(PackageTypes.ShareFileWithUser, fileId)
        {
            this.userLogin = userLogin;
            this.read = read;
            this.write = write;
        }

        public string UserLogin => userLogin;
        public bool Read => read;
        public bool Write => write;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteString(userLogin);
            package.WriteBool(read);
            package.WriteBool(write);
            return package;
        }
    }
}
