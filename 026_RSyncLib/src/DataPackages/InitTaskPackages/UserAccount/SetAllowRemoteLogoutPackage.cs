using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UserAccount
{
    /// <summary>
    /// Allows or forbids logging this client out from the server. Body: one flag.
    /// </summary>
    public class SetAllowRemoteLogoutPackage : DataPackage
    {
        private readonly bool allowRemoteLogout;

        public SetAllowRemoteLogoutPackage(RawPackage package) : base(PackageTypes.SetAllowRemoteLogout)
        {
            ThrowIfPackageTypeDiffers(package);

            allowRemoteLogout = package.ReadBool();
        }

        public SetAllowRemoteLogoutPackage(bool allowRemoteLogout) : base(PackageTypes.SetAllowRemoteLogout)
        {
            this.allowRemoteLogout = allowRemoteLogout;
        }

        public bool AllowRemoteLogout => allowRemoteLogout;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteBool(allowRemoteLogout);
            return package;
        }
    }
}
