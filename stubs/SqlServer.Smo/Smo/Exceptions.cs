// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// SMO's operation exceptions. As in SMO, a failed backup or restore throws FailedOperationException
// whose inner exception is an ExecutionFailureException holding the server's error, or the
// ConnectionFailureException; 011 reads the server's message two levels down.
using System;
using System.Runtime.Serialization;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    [Serializable]
    public class SmoException : SqlServerManagementException
    {
        public SmoException() { }
        public SmoException(string message) : base(message) { }
        public SmoException(string message, Exception innerException) : base(message, innerException) { }
        protected SmoException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class FailedOperationException : SmoException
    {
        public FailedOperationException() { }
        public FailedOperationException(string message) : base(message) { }
        public FailedOperationException(string message, Exception innerException) : base(message, innerException) { }
        protected FailedOperationException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>"{operation} failed for {Server 'name'}. " around the error, as SMO words it.</summary>
        internal static FailedOperationException For(string operation, string target, Exception error)
        {
            Exception inner = error is StandInSqlError
                ? new ExecutionFailureException("An exception occurred while executing a Transact-SQL statement or batch.", error)
                : error;
            return new FailedOperationException(string.Format("{0} failed for {1}. ", operation, target), inner);
        }

        internal static FailedOperationException For(string operation, Server server, Exception error)
        {
            return For(operation, string.Format("Server '{0}'", server.Name), error);
        }
    }
}
