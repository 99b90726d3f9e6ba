/*
 * Signals an unexpected backup file type, using a fixed resource message and no inner exception.
 */
using System;

namespace IBardSQLServerRestoreTool.Exceptions
{
    internal class WrongBackupFileTypeException : Exception
    {
        public WrongBackupFileTypeException()
            : base(Properties.Resources.WrongBackupFileTypeInfo)
        { }
    }
}
