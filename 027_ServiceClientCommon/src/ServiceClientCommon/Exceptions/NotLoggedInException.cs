using System;
using System.Runtime.Serialization;

namespace ServiceClientCommon.Exceptions
{
    /// <summary>
    /// A log-on ended without a logged-in facade. It crosses the remoting boundary to the client.
    /// </summary>
    [Serializable]
    public class NotLoggedInException : Exception
    {
        public NotLoggedInException()
            : base(Language.Resource.FacadeNotLoggedIn)
        {
        }

        protected NotLoggedInException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
