/*
 * Signals that the target database already exists, using a fixed resource message and no inner
 * exception.
 */
using System;

namespace IBardSQLServerRestoreTool.Exceptions
{
    internal class DatabaseAlreadyExistsExceptions : Exception
    {
        public DatabaseAlreadyExistsExceptions()
            : base(Properties.Resources.DatabaseAlreadyExistsInfo)
        { }
    }
}
