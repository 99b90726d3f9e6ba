/*
 * Raised when an error package arrives in place of the expected one. The message carries the error
 * code and error id, and the package itself is kept for callers.
 */
using RSyncLib.DataPackages;
using System;

namespace RSyncLib.Exceptions
{
    [Serializable]
    public class ErrorPackageRecievedException : RSyncProtocolException
    {
        /// <summary>
        /// Excluded from serialization, and the serialization constructor does not restore it, so
        /// RecievedPackage is null on a deserialized instance.
        /// </summary>
        [NonSerialized]
        private ErrorInfoPackage recievedPackage;

        protected ErrorPackageRecievedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// The package is dereferenced while the base message is built, so it must be non-null. The
        /// error id is shown in upper case.
        /// </summary>
        public ErrorPackageRecievedException(ErrorInfoPackage recievedPackage) : base(string.Format("Unexpected Error Package received: code={0} errorId={1}", recievedPackage.ErrorCode, recievedPackage.ErrorId.ToString().ToUpper()))
        {
            this.recievedPackage = recievedPackage;
        }

        public DataPackages.ErrorInfoPackage RecievedPackage { get => recievedPackage; }
    }
}
