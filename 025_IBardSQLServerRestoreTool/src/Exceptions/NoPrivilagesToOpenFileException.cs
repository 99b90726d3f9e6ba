/*
 * Wraps a causing exception under a fixed resource message about lacking rights to open a file.
 */
using System;

namespace IBardSQLServerRestoreTool.Exceptions
{
    class NoPrivilagesToOpenFileException : Exception
    {
        public NoPrivilagesToOpenFileException(Exception inner)
            : base(Properties.Resources.NoPrivilagesToOpenFileInfo, inner)
        { }
    }
}
