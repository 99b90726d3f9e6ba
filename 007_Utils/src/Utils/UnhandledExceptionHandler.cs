using System;
using System.Diagnostics;

namespace Utils
{
    /// <summary>
    /// Writes an exception that nothing caught to the log (once Logger is initialized) and to the
    /// trace listeners, with the application name and the error message given.
    /// </summary>
    public static class UnhandledExceptionHandler
    {
        private static readonly object _lock = new object();
        private static string _errorMessage;
        private static string _applicationName;
        private static bool _subscribed;

        public static void Initalize(string errorMessage, string applicationName)
        {
            lock (_lock)
            {
                _errorMessage = errorMessage;
                _applicationName = applicationName;
                if (!_subscribed)
                {
                    AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
                    _subscribed = true;
                }
            }
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = e.ExceptionObject as Exception;
            Trace.TraceError("{0}: {1}{2}{3}", _applicationName, _errorMessage, Environment.NewLine, e.ExceptionObject);
            if (exception != null)
            {
                Logger.WriteException(exception);
            }
            else
            {
                Logger.WriteText("{0}: {1}", _errorMessage, e.ExceptionObject);
            }
        }
    }
}
