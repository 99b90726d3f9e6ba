using System;
using System.Runtime.Serialization;
using RSyncLib.DataPackages;
using RSyncLib.Exceptions;

namespace JalraNia.RemoteCommunication.Exceptions.RSyncExceptions
{
    /// <summary>
    /// The RSync server's answer that the file already exists: 022's RSyncConnectionBase throws it,
    /// 019's create-folder shell command catches it, so it stands here, below both.
    /// </summary>
    [Serializable]
    public class FileAlreadyExistsException : RSyncException
    {
        public FileAlreadyExistsException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected FileAlreadyExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }
}
