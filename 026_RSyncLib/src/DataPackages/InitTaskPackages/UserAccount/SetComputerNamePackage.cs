using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UserAccount
{
    /// <summary>
    /// Tells the server the name of the computer of the given SID. Body: the SID, then the computer name.
    /// </summary>
    public class SetComputerNamePackage : DataPackage
    {
        private readonly string sid;
        private readonly string computerName;

        public SetComputerNamePackage(RawPackage package) : base(PackageTypes.SetComputerName)
        {
            ThrowIfPackageTypeDiffers(package);

            sid = package.ReadString();
            computerName = package.ReadString();
        }

        public SetComputerNamePackage(string sid, string computerName) : base(PackageTypes.SetComputerName)
        {
            this.sid = sid;
            this.computerName = computerName;
        }

        public string Sid => sid;
        public string ComputerName => computerName;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteString(sid);
            package.WriteString(computerName);
            return package;
        }
    }
}
