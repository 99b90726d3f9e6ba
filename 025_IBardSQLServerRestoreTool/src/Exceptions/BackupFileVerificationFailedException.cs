/*
 * Reports a failed backup verification under a fixed resource message, keeping the given detail
 * text as a plain inner exception.
 */
using System;

namespace IBardSQLServerRestoreTool.Exceptions
{
    class BackupFileVerificationFailedException : Exception
    {
        public BackupFileVerificationFailedException(string message)
            : base(Properties.Resources.BackupFileVerificationFailedInfo, new Exception(message))
        { }
    }
}
