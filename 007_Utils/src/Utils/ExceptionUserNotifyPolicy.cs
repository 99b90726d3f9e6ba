using System;
using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// Keeps the same error from popping up again and again: once an exception of a type has
    /// been shown to the user, later ones of that type are not, until PostExceptionNotRaised
    /// tells that the operation that failed has succeeded.
    /// </summary>
    public class ExceptionUserNotifyPolicy
    {
        private readonly object _lock = new object();
        private readonly HashSet<Type> _raised = new HashSet<Type>();

        /// <summary>
        /// False when an exception of the same type was shown and has not been cleared since.
        /// A message with no exception is always shown.
        /// </summary>
        public bool ShouldNotifyUser(Exception exception)
        {
            if (exception == null)
                return true;
            lock (_lock)
            {
                return !_raised.Contains(exception.GetType());
            }
        }

        /// <summary>
        /// Records that the exception was shown to the user.
        /// </summary>
        public void PostExceptionRaised(Exception exception)
        {
            if (exception == null)
                return;
            lock (_lock)
            {
                _raised.Add(exception.GetType());
            }
        }

        /// <summary>
        /// Records that the operation that failed with <paramref name="exceptionType"/> has now
        /// succeeded, so the next such exception is shown again.
        /// </summary>
        public void PostExceptionNotRaised(Type exceptionType)
        {
            lock (_lock)
            {
                _raised.Remove(exceptionType);
            }
        }
    }
}
