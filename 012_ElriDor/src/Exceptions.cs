using System;
using System.Runtime.Serialization;

namespace JalraNia.HighLevelLogic.Exceptions
{
    /// <summary>
    /// A password change the service refused or could not make; the message says why. Crosses
    /// remoting to the client.
    /// </summary>
    [Serializable]
    public class ChangePasswordException : Exception
    {
        public ChangePasswordException(string message) : base(message) { }

        public ChangePasswordException(string message, Exception innerException) : base(message, innerException) { }

        protected ChangePasswordException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A log-on to an account that is already logged on here with other credentials.
    /// </summary>
    [Serializable]
    public class LogOnFailedException : Exception
    {
        public LogOnFailedException(string message) : base(message) { }

        protected LogOnFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}

namespace IBardHighLevel.Exceptions
{
    /// <summary>
    /// An operation of the high-level layer that failed; the inner exception is the cause.
    /// </summary>
    [Serializable]
    public class OperationFailedException : Exception
    {
        public OperationFailedException(string message, Exception innerException) : base(message, innerException) { }

        protected OperationFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
