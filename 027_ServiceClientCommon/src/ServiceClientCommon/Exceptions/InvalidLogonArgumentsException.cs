using System;
using System.Runtime.Serialization;

namespace ServiceClientCommon.Exceptions
{
    /// <summary>
    /// The arguments of a log-on were refused. It crosses the remoting boundary to the client.
    /// </summary>
    [Serializable]
    public class InvalidLogonArgumentsException : Exception
    {
        public InvalidLogonArgumentsException()
        {
        }

        protected InvalidLogonArgumentsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
