/*
 * Carries two byte arrays, blob and photo, each with an Int32 length prefix.
 */
using RSyncLib.Exceptions;
using System;

namespace RSyncLib.DataPackages
{
    public class UploadThumbPackage : DataPackage
    {
        private byte[] blob;

        private byte[] photo;

        /// <summary>
        /// A package of type ErrorInfoPackage is raised as an ErrorPackageRecievedException, as
        /// PackageOrientedStream does. Any other wrong type is rethrown.
        /// </summary>
        public UploadThumbPackage(RawPackage package) : base(PackageTypes.UploadThumbPackage)
        {
            try
            {
                ThrowIfPackageTypeDiffers(package);
            }
            catch (WrongPackageTypeException e)
            {
                // The received type is cast to PackageTypes so it can be compared against
                // ErrorInfoPackage.
                switch ((PackageTypes)e.ReceivedPackage.PackageType)
                {
                    case PackageTypes.ErrorInfoPackage:
                        // The same RawPackage is parsed as an ErrorInfoPackage, so its payload is
                        // read from the start.
                        throw new ErrorPackageRecievedException(new ErrorInfoPackage(package));
                    default:
                        throw;
                }
            }

            // Blob is read before photo, the same order as GetRawPackage; each read is
            // bounds-checked against the payload.
            this.blob = package.ReadBytesArray();
            this.photo = package.ReadBytesArray();
        }

        public UploadThumbPackage(byte[] blob, byte[] photo) : base(PackageTypes.UploadThumbPackage)
        {
            this.blob = blob;
            this.photo = photo;
        }

        internal override RawPackage GetRawPackage()
        {
            var packet = new RawPackage((UInt16)PackageType);
            // Both arrays must be non-null, because WriteBytesArray reads their Length.
            packet.WriteBytesArray(blob);
            packet.WriteBytesArray(photo);
            return packet;
        }

        public byte[] Blob => blob;

        public byte[] Photo => photo;
    }
}
