using System;
using System.Runtime.Serialization;
using JalraNia.RemoteCommunication.Exceptions;
using JalraNia.RemoteCommunication.Exceptions.CriticalExceptions;

namespace IBardCore.Communication.WebServices
{
    // The exceptions Consumer maps the service's error codes to (012 catches several of them).

    [Serializable]
    public class EJBException : CriticalException
    {
        public EJBException(IResponseWrapper response)
            : base(string.Format(Resource.CE_ErrorCode, response.ErrorCode, response.ErrorDescription))
        { }

        protected EJBException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class FunctionAccessDeniedException : RemoteException
    {
        public FunctionAccessDeniedException() : base(Resource.FADE_FunctionAccessDenied) { }

        protected FunctionAccessDeniedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class OperationNotAllowedException : RemoteException
    {
        public OperationNotAllowedException() : base(Resource.ONAE_OperationNotAllowedException) { }

        protected OperationNotAllowedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A rejected log-on: account not activated or not found, wrong login, password or SID, licence
    /// not accepted, SID already registered or SID number exceeded.
    /// </summary>
    [Serializable]
    public class WebServiceLogOnFailedException : RemoteException
    {
        private static string GetMessage(ExceptionCode code)
        {
            switch (code)
            {
                case ExceptionCode.AccountNotActivated: return Resource.LOE_AccountNotActivated;
                case ExceptionCode.AccountNotFound: return Resource.LOE_AccountNotFound;
                case ExceptionCode.IncorrectLogin: return Resource.LOE_IncorrectLogin;
                case ExceptionCode.IncorrectPassword: return Resource.LOE_IncorrectPassword;
                case ExceptionCode.IncorrectSid: return Resource.LOE_IncorrectSid;
                case ExceptionCode.LicenceNotAccepted: return Resource.LOE_LicenceNotAccepted;
                case ExceptionCode.SidAlreadyRegistered: return Resource.LOE_SidAlreadyRegistered;
                case ExceptionCode.SidNumberExceed: return Resource.LOE_SidNumberExceed;
                default: return Resource.LOE_Default;
            }
        }

        public WebServiceLogOnFailedException(IResponseWrapper response)
            : base(GetMessage((ExceptionCode)response.ErrorCode))
        {
            Code = (ExceptionCode)response.ErrorCode;
        }

        protected WebServiceLogOnFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public ExceptionCode Code { get; private set; }
    }

    [Serializable]
    public class AccountExpiredException : AccountException
    {
        public AccountExpiredException() : base(Resource.AEE_AccountExpired) { }

        protected AccountExpiredException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class ClientVersionInvalidException : RemoteException
    {
        public ClientVersionInvalidException(string message) : base(message) { }

        protected ClientVersionInvalidException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class WebServiceFileAccessDeniedException : RemoteException
    {
        public WebServiceFileAccessDeniedException() : base(Resource.FADE_FileAccessDenied) { }

        protected WebServiceFileAccessDeniedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class WebServiceFileNotFoundException : RemoteException
    {
        public WebServiceFileNotFoundException() : base(Resource.FE_FileNotFound) { }

        protected WebServiceFileNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class SendInvitationFailedException : RemoteException
    {
        public SendInvitationFailedException() : base(Resource.E_Error) { }

        protected SendInvitationFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class LinkURLsNotFoundException : RemoteException
    {
        public LinkURLsNotFoundException() : base(Resource.E_Error) { }

        protected LinkURLsNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class DatabaseBackupInfoNotFoundException : RemoteException
    {
        public DatabaseBackupInfoNotFoundException(Exception innerException) : base(Resource.E_Error, innerException) { }

        protected DatabaseBackupInfoNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class DatabaseBackupFileNotFoundException : RemoteException
    {
        public DatabaseBackupFileNotFoundException(Exception innerException) : base(Resource.FE_FileNotFound, innerException) { }

        protected DatabaseBackupFileNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}

namespace IBardCore.Communication.WebServices.Exceptions
{
    [Serializable]
    public class MissingArsRegulationsException : RemoteException
    {
        public MissingArsRegulationsException(IResponseWrapper response) : base(Language.Resource.MissingArsRegulations) { }

        protected MissingArsRegulationsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class SessionLimitExceededException : RemoteException
    {
        public SessionLimitExceededException(IResponseWrapper response) : base(Resource.EX_SessionLimitExceeded) { }

        protected SessionLimitExceededException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class SessionForciblyClosedException : RemoteException
    {
        public SessionForciblyClosedException(IResponseWrapper response) : base(Resource.EX_SessionForciblyClosed) { }

        protected SessionForciblyClosedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
