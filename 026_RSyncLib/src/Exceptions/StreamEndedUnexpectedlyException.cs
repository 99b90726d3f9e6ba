/*
 * Protocol exception raised when a stream ends before a whole package has been read.
 */
using System;

namespace RSyncLib.Exceptions
{
    [Serializable]
    public class StreamEndedUnexpectedlyException : RSyncProtocolException
    {
        protected StreamEndedUnexpectedlyException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public StreamEndedUnexpectedlyException() : base("Stream had ended in the middle of the package")
        {
        }

    }
}
