/*
 * Reports missing permissions under a fixed resource message, keeping the given detail text as a
 * plain inner exception.
 */
using Microsoft.SqlServer.Management.Smo;

using System;

namespace IBardSQLServerRestoreTool.Exceptions
{
    class LackOfPermissionsException : Exception
    {
        public LackOfPermissionsException(string message)
            : base(Properties.Resources.LackOfPermissionsInfo, new Exception(message))
        { }
    }
}
