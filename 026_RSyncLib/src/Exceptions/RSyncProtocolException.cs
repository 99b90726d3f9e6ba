/*
 * Common base for the protocol exceptions here, with message, inner-exception and serialization
 * constructors.
 */
using System;

namespace RSyncLib.Exceptions
{
    [Serializable()]
    public class RSyncProtocolException : Exception
    {

        protected RSyncProtocolException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// A message-only exception chains here with a null inner exception.
        /// </summary>
        public RSyncProtocolException(string message) : this(message, null)
        {
        }
        public RSyncProtocolException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
