/*
 * Base for background errors that wrap an exception. It keeps the exception next to the level and
 * the display message.
 */
using System;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace JalvoMex.ErrorHandling.SynchronizationErrors
{
    /// <summary>
    /// Error containing exception.
    /// </summary>
    internal abstract class BackgroundExceptionError : JalraNia.HighLevelLogic.ErrorHandling.BackgroundError
    {
        private readonly Exception _ex;

        /// <summary>
        /// Gets the Exception.
        /// </summary>
        public Exception Exception { get { return _ex; } }

        /// <summary>
        /// ex must not be null here, because its Message becomes the display message before the
        /// base constructor runs.
        /// </summary>
        protected BackgroundExceptionError(JalraNia.HighLevelLogic.ErrorHandling.ErrorLevelFilter filter, Exception ex) : this(filter, ex, ex.Message) { }
        protected BackgroundExceptionError(JalraNia.HighLevelLogic.ErrorHandling.ErrorLevelFilter filter, Exception ex, string message)
			: base(filter, message)
        {
            _ex = ex;
        }
    }
}
