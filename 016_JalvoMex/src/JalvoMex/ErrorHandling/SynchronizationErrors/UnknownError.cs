using System;

namespace JalvoMex.ErrorHandling.SynchronizationErrors
{
    /// <summary>
    /// A generalized form of error, when we don't know what went wrong.
    /// </summary>
    internal class UnknownError : BackgroundExceptionError
    {
        /// <summary>
        /// Crash level with the exception's own message, used when the cause is unclassified.
        /// </summary>
        public UnknownError(Exception ex)
            : base(JalraNia.HighLevelLogic.ErrorHandling.ErrorLevelFilter.Crash, ex)
        {
        }
    }
}
