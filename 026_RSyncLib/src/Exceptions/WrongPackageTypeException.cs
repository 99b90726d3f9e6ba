/*
 * Raised when a received package has a type other than the one expected. It keeps the received
 * RawPackage so callers can inspect or reinterpret it, as UploadThumbPackage does.
 */
using RSyncLib.DataPackages;
using System;

namespace RSyncLib.Exceptions
{
    [Serializable]

    public class WrongPackageTypeException : RSyncProtocolException
    {
        /// <summary>
        /// Excluded from serialization, so ReceivedPackage is null on a deserialized instance.
        /// </summary>
        [NonSerialized]
        private RawPackage receivedPackage;

        protected WrongPackageTypeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// receivedPackage must be non-null, because its PackageType is read to build the message
        /// before the body runs.
        /// </summary>
        public WrongPackageTypeException(RawPackage receivedPackage, PackageTypes expectedPackageType)
             : base(ConstructMessage(receivedPackage.PackageType, expectedPackageType))
        {
            this.receivedPackage = receivedPackage;
        }

        public WrongPackageTypeException(RawPackage receivedPackage, string message)
            : base(ConstructMessage(receivedPackage.PackageType, message))
        {
            this.receivedPackage = receivedPackage;
        }

        /// <summary>
        /// If the received number is a defined PackageTypes member, the message shows its name and
        /// number; otherwise it shows only the number. The expected type always appears with both
        /// name and number.
        /// </summary>
        private static string ConstructMessage(UInt16 receivedPackageType, PackageTypes expectedPackageType)
        {
            if (Enum.IsDefined(typeof(PackageTypes), receivedPackageType))
            {
                var recPaketType = (PackageTypes)receivedPackageType;
                return $"Received package type {recPaketType} ({receivedPackageType}) is not the one expected in this situation: {expectedPackageType} ({(UInt16)expectedPackageType})";
            }
            else
            {
                return $"Received package type {receivedPackageType} is not the one expected in this situation: {expectedPackageType}({(UInt16)expectedPackageType})";
            }
        }

        /// <summary>
        /// Used when the expectation is free text instead of one type, so only the received number
        /// is formatted.
        /// </summary>
        private static string ConstructMessage(UInt16 receivedPackageType, string message)
        {
                return $"Received package type {receivedPackageType} is not the one expected in this situation: {message}";
        }

        public RawPackage ReceivedPackage { get => receivedPackage; }
    }
}
