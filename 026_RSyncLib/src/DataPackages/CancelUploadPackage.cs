using System;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Carries no body; tells the server that the running upload is abandoned.
    /// </summary>
    public class CancelUploadPackage : DataPackage
    {
        public CancelUploadPackage() : base(PackageTypes.CancelUpload)
        {
        }

        public CancelUploadPackage(RawPackage package) : this()
        {
            ThrowIfPackageTypeDiffers(package);
        }

        internal override RawPackage GetRawPackage()
        {
            return new RawPackage((UInt16)PackageType);
        }
    }
}
