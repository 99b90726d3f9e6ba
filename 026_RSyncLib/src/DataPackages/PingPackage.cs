/*
 * Keep-alive package with an empty payload. The reading constructor chains to the parameterless
 * one and then only checks the type.
 */
using System;

namespace RSyncLib.DataPackages
{
    public class PingPackage : DataPackage
    {
        public PingPackage() : base(PackageTypes.PingPackage)
        {
        }

        public PingPackage(RawPackage package) : this()
        {
            ThrowIfPackageTypeDiffers(package);
        }

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageTypes.PingPackage);

            return package;
        }
    }
}
