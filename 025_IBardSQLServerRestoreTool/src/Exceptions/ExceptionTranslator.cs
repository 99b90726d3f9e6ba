/*
 * Maps a caught exception to the tool's own types: an SMO ConnectionFailureException becomes a
 * ServerConnectionFailedException wrapping it, anything else is returned unchanged, and null comes
 * back as null.
 */
using Microsoft.SqlServer.Management.Common;

using System;

namespace IBardSQLServerRestoreTool.Exceptions
{
    class ExceptionTranslator
    {
        public static Exception Translate(Exception ex)
        {
            var connectionFailure = ex as ConnectionFailureException;
            if (connectionFailure != null)
            {
                return new ServerConnectionFailedException(ex);
            }
            return ex;
        }
    }
}
