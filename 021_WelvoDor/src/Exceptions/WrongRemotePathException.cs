using System;
using System.Runtime.Serialization;
using RalvoRix.Paths;

namespace WelvoDor
{
    /// <summary>
    /// The element can not be given the remote path: it lies outside the root it belongs to, or
    /// the path is the remote prefix itself.
    /// </summary>
    [Serializable]
    public class WrongRemotePathException : Exception
    {
        public WrongRemotePathException(IBardVisualRemotePath remotePath, string message)
            : base(message)
        {
        }

        protected WrongRemotePathException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
