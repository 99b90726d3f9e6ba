using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.Exceptions;

namespace JalraNia.HighLevelLogic.ErrorHandling
{
    /// <summary>
    /// Base class for all error informations that may be sent during background synchronization
    /// </summary>
    internal abstract class BackgroundError
    {
        /// <summary>
        /// Gets the error level of this exception. Error with level not lower than filter will be displayed, lower errors will be discarded. 
        /// </summary>
        public ErrorLevelFilter ErrorLevel { get; private set; }

        /// <summary>
        /// Gets the message that would be shown to user under default circumstances.
        /// </summary>
        public virtual string Message { get; private set; }

        /// <summary>
        /// The level decides filtering in ErrorHandler. An error whose level is below the handler's
        /// filter is only logged, not dispatched.
        /// </summary>
        protected BackgroundError(ErrorLevelFilter level, string message)
        {
            ErrorLevel = level;
            Message = message;
        }
    }
}
