using RSyncLib.Exceptions;
using System;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Base of every package. A package is built either from its fields, to be sent, or from a
    /// received RawPackage, to be read; GetRawPackage gives the frame that goes on the wire.
    /// </summary>
    public abstract class DataPackage
    {
        private readonly PackageTypes packageType;

        protected DataPackage(PackageTypes packageType)
        {
            this.packageType = packageType;
        }

        public PackageTypes PackageType => packageType;

        internal abstract RawPackage GetRawPackage();

        /// <summary>
        /// Checks the received frame's type against this package's type before any field is read.
        /// </summary>
        protected void ThrowIfPackageTypeDiffers(RawPackage package)
        {
            if (package.PackageType != (UInt16)PackageType)
            {
                throw new WrongPackageTypeException(package, PackageType);
            }
        }
    }
}
