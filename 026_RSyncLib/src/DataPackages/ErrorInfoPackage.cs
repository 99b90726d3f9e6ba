using System;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Body: the Int32 error code, then the error id as a length-prefixed 16-byte array. The code
    /// is kept as received, so a code this library does not know stays an undefined ErrorCodes
    /// value for the caller to detect.
    /// </summary>
    public class ErrorInfoPackage : DataPackage
    {
        private readonly ErrorCodes errorCode;

        private readonly Guid errorId;

        public ErrorInfoPackage(RawPackage package) : base(PackageTypes.ErrorInfoPackage)
        {
            ThrowIfPackageTypeDiffers(package);

            errorCode = (ErrorCodes)package.ReadInt32();
            errorId = new Guid(package.ReadBytesArray());
        }

        public ErrorInfoPackage(ErrorCodes errorCode, Guid errorId) : base(PackageTypes.ErrorInfoPackage)
        {
            this.errorCode = errorCode;
            this.errorId = errorId;
        }

        public ErrorCodes ErrorCode => errorCode;

        public Guid ErrorId => errorId;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt32((int)errorCode);
            package.WriteBytesArray(errorId.ToByteArray());
            return package;
        }
    }
}
