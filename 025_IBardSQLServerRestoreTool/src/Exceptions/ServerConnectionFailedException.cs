/*
 * Wraps a connection error under a fixed resource message; ExceptionTranslator builds it from an
 * SMO ConnectionFailureException.
 */
using System;

namespace IBardSQLServerRestoreTool.Exceptions
{
    internal class ServerConnectionFailedException : Exception
    {
        public ServerConnectionFailedException(Exception inner)
            : base(Properties.Resources.ServerConnectionFailedInfo, inner)
        { }
    }
}
