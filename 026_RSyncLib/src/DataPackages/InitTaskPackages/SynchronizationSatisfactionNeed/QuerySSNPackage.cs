using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    /// <summary>
    /// Asks which backups of the user are pending (answered with ResponseQuerySSNPackage). Body:
    /// the user's SID.
    /// </summary>
    public class QuerySSNPackage : DataPackage
    {
        private readonly string sid;

        public QuerySSNPackage(RawPackage package) : base(PackageTypes.QuerySSN)
        {
            ThrowIfPackageTypeDiffers(package);

            sid = package.ReadString();
        }

        public QuerySSNPackage(string sid) : base(PackageTypes.QuerySSN)
        {
            this.sid = sid;
        }

        public string Sid => sid;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteString(sid);
            return package;
        }
    }
}
