/*
 * Holds an unrecognised integer error code. It derives from Exception directly, so catching
 * RSyncProtocolException does not catch it.
 */
using System;

namespace RSyncLib.Exceptions
{
    [Serializable]
    public class UnknownErrorCodeException : Exception
    {
        private int unknownErrorCode;

        protected UnknownErrorCodeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public UnknownErrorCodeException(int errorCode)
        {
            this.unknownErrorCode = errorCode;
        }

        public int UnknownErrorCode => unknownErrorCode;
    }
}
