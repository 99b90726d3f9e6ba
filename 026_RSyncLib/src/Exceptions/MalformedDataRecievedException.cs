/*
 * Protocol exception for payloads that break size or bounds rules, such as an oversized length or
 * a read past the end.
 */
using System;

namespace RSyncLib.Exceptions
{
    [Serializable]
    public class MalformedDataRecievedException : RSyncProtocolException
    {
        public MalformedDataRecievedException(string message) : base(message) { }

        protected MalformedDataRecievedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
