/*
 * Routes background errors to handler delegates that are registered per error type. Handlers are
 * kept in one dictionary keyed by the static type T. Add chains a new delegate onto any existing
 * one, Remove unchains it, and Set replaces the whole chain. HandleError looks up the chain for T
 * and compares the error's level with ErrorFilter. It then either invokes the chain or only logs
 * the message. When nothing is registered for T, it uses DefaultProcedure or throws
 * ErrorProcedureNotFoundException.
 */
using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.HighLevelLogic.ErrorHandling;
using Utils;

namespace JalraNia.HighLevelLogic.ErrorHandling
{
    internal class ErrorHandler : IErrorHandler
    {
        #region Private fields
        /// <summary>
        /// Used only to tag the log entries written for errors below the filter.
        /// </summary>
        private ILoggedUserContext _loggedUserContext;
        /// <summary>
        /// Each value is an ErrorProcedure&lt;T&gt; stored as object under typeof(T). The casts in
        /// the other methods rely on this key-to-value pairing, which every writer keeps.
        /// </summary>
        private readonly Dictionary<Type, object> _handlers = new Dictionary<Type, object>();
        #endregion

        public ErrorHandler(ILoggedUserContext loggedUserContext)
        {
            _loggedUserContext = loggedUserContext;
        }

        #region Public accessor methods
        /// <summary>
        /// Starts at Information, so only errors whose level compares at least equal to Information
        /// reach their handlers.
        /// </summary>
        private ErrorLevelFilter _errorFilter = ErrorLevelFilter.Information;
        public ErrorLevelFilter ErrorFilter { get { return _errorFilter; } set { _errorFilter = value; } }

        public ErrorProcedure<BackgroundError> DefaultProcedure { get; set; }

        /// <summary>
        /// Throws UnknownErrorTypeException instead of returning null when no handler is registered
        /// for T.
        /// </summary>
        public ErrorProcedure<T> GetErrorHandler<T>() where T : BackgroundError
        {
            if (_handlers.ContainsKey(typeof(T)))
            {
                return (ErrorProcedure<T>)_handlers[typeof(T)];
            }

            throw new UnknownErrorTypeException();
        }

        /// <summary>
        /// The new delegate is placed before the existing chain, so handlers added later run before
        /// handlers added earlier.
        /// </summary>
        public void AddErrorHandler<T>(ErrorProcedure<T> newHandler) where T : BackgroundError
        {
            this.ThrowIfNull(newHandler);
            if (_handlers.ContainsKey(typeof(T)))
            {
                var currentHandler = (ErrorProcedure<T>)_handlers[typeof(T)];
                // The + operator on delegates throws when the two runtime delegate types differ.
                // In that case both delegates are passed through EventDispatcher.Normalize before
                // they are combined.
                if (newHandler.GetType() != currentHandler.GetType())
                {
                    newHandler = EventDispatcher.Normalize(newHandler) + EventDispatcher.Normalize(currentHandler);
                }
                else
                {
                    newHandler += currentHandler;
                }
            }
            _handlers[typeof(T)] = newHandler;
        }

        /// <summary>
        /// Subtraction removes the last matching occurrence from the invocation list. A delegate
        /// that is not in the chain leaves the chain unchanged. A type with no entry at all throws
        /// UnknownErrorTypeException.
        /// </summary>
        public void RemoveErrorHandler<T>(ErrorProcedure<T> handler) where T : BackgroundError
        {
            this.ThrowIfNull(handler);
            if (_handlers.ContainsKey(typeof(T)))
            {
                var currentHandler = (ErrorProcedure<T>)_handlers[typeof(T)];
                // Removing the last delegate removes the key, so HandleError falls back to the
                // default procedure.
                if (handler.GetType() != currentHandler.GetType())
                {
                    currentHandler = EventDispatcher.Normalize(currentHandler) - EventDispatcher.Normalize(handler);
                }
                else
                {
                    currentHandler -= handler;
                }
                if (currentHandler == null)
                {
                    _handlers.Remove(typeof(T));
                }
                else
                {
                    _handlers[typeof(T)] = currentHandler;
                }
            }
            else
            {
                throw new UnknownErrorTypeException();
            }

        }

        /// <summary>
        /// Unlike AddErrorHandler, this drops any chain already registered for T.
        /// </summary>
        public void SetErrorHandler<T>(ErrorProcedure<T> handler) where T : BackgroundError
        {
            this.ThrowIfNull(handler);

            _handlers[typeof(T)] = handler;
        }
        #endregion
        #region Public utility methods

        /// <summary>
        /// Handles the error.
        /// </summary>
        /// <param name="error">The error.</param>
        public void HandleError<T>(T error) where T : BackgroundError
        {
            // Lookup uses the compile-time T, not error.GetType().
            // HandleError<BackgroundError>(someUnknownError) therefore looks for a BackgroundError
            // handler, not one for UnknownError.
            if (_handlers.ContainsKey(typeof(T)))
            {
                // The level filter applies only to registered types. Errors that fall through to
                // DefaultProcedure reach it whatever their level.
                if (error.ErrorLevel >= ErrorFilter)
                {
                    ErrorProcedure<T> procedure = (ErrorProcedure<T>) _handlers[typeof (T)];
                    procedure(error);
                }
                else
                {
                    Logger.WriteText(_loggedUserContext,  error.Message);
                }
                return;
            }

            if (DefaultProcedure != null)
            {
                DefaultProcedure(error);
                return;
            }

            // The exception message is the type name, and the unhandled error travels with the
            // exception.
            throw new ErrorProcedureNotFoundException(error, typeof(T).ToString());
        }

        #endregion
        #region Private utility methods
        /// <summary>
        /// Throws ArgumentException rather than ArgumentNullException, so callers catching the
        /// null-specific type will not see it.
        /// </summary>
        private void ThrowIfNull<T>(ErrorProcedure<T> handler) where T : BackgroundError
        {
            if (handler == null)
            {
                throw new ArgumentException("Error handler can't be null");
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries the error that had neither a typed handler nor a default procedure, so a catcher can
    /// still report it.
    /// </summary>
    internal class ErrorProcedureNotFoundException : Exception
    {
        private readonly BackgroundError _unhandledError; 
        public BackgroundError UnhandledError
        {
            get { return _unhandledError; }
        }

        public ErrorProcedureNotFoundException(BackgroundError error, string message)
            : base(message)
        {
            _unhandledError = error; 
        }

        public ErrorProcedureNotFoundException(BackgroundError error, string message, Exception innerException)
            : base(message, innerException)
        {
            _unhandledError = error; 
        }
    }
}
