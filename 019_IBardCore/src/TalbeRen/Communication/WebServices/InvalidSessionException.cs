/*
 * Serializable remote exception for an invalid-session error reply. The response constructor casts
 * the reply's ErrorCode to ExceptionCode and maps it to a localized message. Any code other than
 * InvalidSession makes GetMessage throw ArgumentException instead. The SerializationInfo
 * constructor is the standard deserialization hook.
 */
using System;
using JalraNia.RemoteCommunication.Exceptions;

namespace TalbeRen.Communication.WebServices
{
    [Serializable()]
    class InvalidSessionException : JalraNia.RemoteCommunication.Exceptions.RemoteException
    {
        private static string GetMessage(ExceptionCode code)
        {
            switch (code)
            {
                case ExceptionCode.InvalidSession:
                    return Resource.LOE_InvalidSession;
                default:
                    throw new ArgumentException("code");
            }
        }

        public InvalidSessionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        public InvalidSessionException(IResponseWrapper response)
            : base(GetMessage((ExceptionCode)response.ErrorCode))
        { }
    }
}
