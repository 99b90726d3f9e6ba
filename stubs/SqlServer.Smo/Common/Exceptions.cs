// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// The connection exceptions of Microsoft.SqlServer.Management.Common, in SMO's hierarchy.
using System;
using System.Runtime.Serialization;

namespace Microsoft.SqlServer.Management.Common
{
    [Serializable]
    public class SqlServerManagementException : Exception
    {
        public SqlServerManagementException() { }
        public SqlServerManagementException(string message) : base(message) { }
        public SqlServerManagementException(string message, Exception innerException) : base(message, innerException) { }
        protected SqlServerManagementException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class ConnectionException : SqlServerManagementException
    {
        public ConnectionException() { }
        public ConnectionException(string message) : base(message) { }
        public ConnectionException(string message, Exception innerException) : base(message, innerException) { }
        protected ConnectionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>The server could not be reached or the login was refused.</summary>
    [Serializable]
    public class ConnectionFailureException : ConnectionException
    {
        public ConnectionFailureException() { }
        public ConnectionFailureException(string message) : base(message) { }
        public ConnectionFailureException(string message, Exception innerException) : base(message, innerException) { }
        protected ConnectionFailureException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>A statement failed on the server; the server's error is the inner exception.</summary>
    [Serializable]
    public class ExecutionFailureException : ConnectionException
    {
        public ExecutionFailureException() { }
        public ExecutionFailureException(string message) : base(message) { }
        public ExecutionFailureException(string message, Exception innerException) : base(message, innerException) { }
        protected ExecutionFailureException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
