/*
 * Acknowledgement with no payload. On the wire it is only the header with a zero length, and the
 * reading constructor just checks the type.
 */
using System;

namespace RSyncLib.DataPackages
{
    public class OperationSuccessfulPackage : DataPackage
    {
        public OperationSuccessfulPackage(RawPackage package) : base(PackageTypes.OperationSuccessfulPackage)
        {
            ThrowIfPackageTypeDiffers(package);
        }

        public OperationSuccessfulPackage() : base(PackageTypes.OperationSuccessfulPackage)
        {
        }

        internal override RawPackage GetRawPackage()
        {
            var rawPackage = new RawPackage((UInt16)PackageType);
            return rawPackage;
        }
    }
}
