/*
 * Signals that a supplied differential backup cannot be applied, using a fixed resource message.
 */
using System;

namespace IBardSQLServerRestoreTool.Exceptions
{
    internal class GivenDiffFileNotApplicableException : Exception
    {
        public GivenDiffFileNotApplicableException()
            : base(Properties.Resources.DiffFileNotApplicableInfo)
        { }
    }
}
