/*
 * Account exception built from a web-service error code, with a localized message chosen for each
 * code. Only AccountNotActivated and AccountNotFound have messages. Any other code makes
 * GetMessage throw ArgumentException before the base constructor runs. The SerializationInfo
 * constructor is the standard deserialization hook for serializable exceptions.
 */
using System;
using JalraNia.RemoteCommunication.Exceptions.CriticalExceptions;

namespace TalbeRen.Communication.WebServices
{
    [Serializable()]
    class WebServiceAccountException : AccountException
    {
        private static string GetMessage(ExceptionCode code)
        {
            switch (code)
            {
                case ExceptionCode.AccountNotActivated:
                    return Resource.LOE_AccountNotActivated;
                case ExceptionCode.AccountNotFound:
                    return Resource.LOE_AccountNotFound;
                default:
                    throw new ArgumentException("code");
            }
        }

        public WebServiceAccountException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        public WebServiceAccountException(ExceptionCode code)
            : base(GetMessage(code))
        { }
    }
}
