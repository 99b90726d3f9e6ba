/*
 * Wraps the causing exception under a fixed resource message about an incompatible backup family.
 */
using System;

namespace IBardSQLServerRestoreTool.Exceptions
{
    class IncompatibleFamilyException : Exception
    {
        public IncompatibleFamilyException(Exception inner)
            : base(Properties.Resources.IncompatibleFamilyInfo, inner)
        { }
    }
}
