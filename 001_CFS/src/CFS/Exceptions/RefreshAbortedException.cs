/*
 * Exception type that carries no message or data of its own.
 */
namespace CFS.Exceptions
{
    using System;

    internal class RefreshAbortedException : Exception
    {
        public RefreshAbortedException()
        {
        }
    }
}
