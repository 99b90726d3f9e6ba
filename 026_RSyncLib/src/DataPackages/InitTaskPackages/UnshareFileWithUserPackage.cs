namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Stops sharing a file with a user. Body: the file id, then the user's login.
    /// </summary>
    public class UnshareFileWithUserPackage : SingleFileOperationPackage
    {
        private readonly string userLogin;

        public UnshareFileWithUserPackage(RawPackage package) : base(PackageTypes.UnshareFileWithUser, package)
        {
            // Read after the file id that the base constructor consumed.
            userLogin = package.ReadString();
        }

        public UnshareFileWithUserPackage(long fileId, string userLogin) : base(PackageTypes.UnshareFileWithUser, fileId)
        {
            this.userLogin = userLogin;
        }

        public string UserLogin => userLogin;

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteString(userLogin);
            return package;
        }
    }
}
