using System;
using System.Runtime.Serialization;
using JalraNia.RemoteCommunication.Exceptions.CriticalExceptions;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using RSyncLib.DataPackages;
using RSyncLib.Exceptions;

// The errors that the RSync server reports with an error package, as RSyncConnectionBase maps
// them: each keeps the received package (code and error id) and has it as its inner exception.

namespace JalraNia.RemoteCommunication.Exceptions.RSyncExceptions
{
    [Serializable]
    public class FileLockedException : RSyncException
    {
        public FileLockedException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected FileLockedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class FileAccessDeniedException : RSyncException
    {
        public FileAccessDeniedException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected FileAccessDeniedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class QuotaExceededException : RSyncException
    {
        public QuotaExceededException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected QuotaExceededException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class FileNotFoundOnStorageException : RSyncException
    {
        public FileNotFoundOnStorageException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected FileNotFoundOnStorageException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class FileVersionNotFoundException : RSyncException
    {
        public FileVersionNotFoundException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected FileVersionNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class ConcurrentSharingAndSynchronizationException : RSyncException
    {
        public ConcurrentSharingAndSynchronizationException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected ConcurrentSharingAndSynchronizationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class CannotShareToSelfException : RSyncException
    {
        public CannotShareToSelfException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected CannotShareToSelfException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class CannotShareTwoFilesWithEqualNameToOneUserException : RSyncException
    {
        public CannotShareTwoFilesWithEqualNameToOneUserException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected CannotShareTwoFilesWithEqualNameToOneUserException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class FileIsUnderVersionControlException : RSyncException
    {
        public FileIsUnderVersionControlException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected FileIsUnderVersionControlException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class DatabaseBackupInfoNotFoundException : RSyncException
    {
        public DatabaseBackupInfoNotFoundException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected DatabaseBackupInfoNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class ScheduleNotFoundException : RSyncException
    {
        public ScheduleNotFoundException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected ScheduleNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class RecursiveDeleteNotSupportedException : RSyncException
    {
        public RecursiveDeleteNotSupportedException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected RecursiveDeleteNotSupportedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class FileRevisionMismatchException : RSyncException
    {
        public FileRevisionMismatchException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected FileRevisionMismatchException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class FileHashInconsistentException : RSyncException
    {
        public FileHashInconsistentException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected FileHashInconsistentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class FileSizeExceededException : RSyncException
    {
        public FileSizeExceededException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected FileSizeExceededException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class DatabaseBackupsNumberExceededException : RSyncException
    {
        public DatabaseBackupsNumberExceededException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected DatabaseBackupsNumberExceededException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class RSyncServerInternalException : RSyncException
    {
        public RSyncServerInternalException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected RSyncServerInternalException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class UnknownServerErrorCodeException : RSyncException
    {
        public UnknownServerErrorCodeException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected UnknownServerErrorCodeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

}

namespace JalraNia.RemoteCommunication.Exceptions.CriticalExceptions
{
    [Serializable]
    public class AuthorizationException : CriticalException
    {
        public AuthorizationException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected AuthorizationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class OperationNotPermittedException : CriticalException
    {
        public OperationNotPermittedException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected OperationNotPermittedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

    [Serializable]
    public class AccountExpiredException : CriticalException
    {
        public AccountExpiredException(ErrorPackageRecievedException innerException)
            : base(innerException.Message, innerException)
        {
            ErrorPackage = innerException.RecievedPackage;
        }

        protected AccountExpiredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public ErrorInfoPackage ErrorPackage { get; private set; }
    }

}

/// <summary>
/// The server refused the session's credentials (error code AuthenticationNeeded after a renewed
/// session). It stands in the global namespace because RSyncConnectionBase also imports
/// System.Security.Authentication, whose exception has the same name.
/// </summary>
[Serializable]
public class AuthenticationException : JalraNia.RemoteCommunication.Exceptions.CriticalExceptions.CriticalException
{
    public AuthenticationException(ErrorPackageRecievedException innerException)
        : base(innerException.Message, innerException)
    {
    }

    protected AuthenticationException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
