/*
 * Protocol exception that takes only a caller-supplied message and adds no fields.
 */
using System;

namespace RSyncLib.Exceptions
{
    [Serializable]
    public class UnauthorizedFeatureUse : RSyncProtocolException
    {
        protected UnauthorizedFeatureUse(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public UnauthorizedFeatureUse(string message) : base(message)
        {
        }

    }
}
