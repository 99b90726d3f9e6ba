using System;
using System.Windows;
using System.Windows.Threading;

namespace selriFen.WPF_VIEW.Helpers
{
    /// <summary>
    /// Runs work on a dispatcher's thread (the application's by default) and waits for it; on
    /// that thread, or with no application, it runs at once.
    /// </summary>
    public static class DispatcherExt
    {
        public static void Invoke(Action action)
        {
            Invoke(action, null);
        }

        public static object Invoke(Delegate method, object[] args)
        {
            Application app = Application.Current;
            return Invoke(app != null ? app.Dispatcher : null, method, args);
        }

        public static object Invoke(Dispatcher dispatcher, Delegate method, object[] args)
        {
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                return method.DynamicInvoke(args);
            }
            return dispatcher.Invoke(method, args);
        }

        /// <summary>
        /// Waits at most the timeout for the dispatcher; true when the work ran. With
        /// throwOnTimeout a timeout throws instead.
        /// </summary>
        public static bool InvokeWithTimeout(Action action, TimeSpan timeout, bool throwOnTimeout)
        {
            Application app = Application.Current;
            Dispatcher dispatcher = app != null ? app.Dispatcher : null;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
                return true;
            }
            DispatcherOperation operation = dispatcher.BeginInvoke(action);
            if (operation.Wait(timeout) == DispatcherOperationStatus.Completed)
            {
                return true;
            }
            if (throwOnTimeout)
            {
                throw new TimeoutException();
            }
            return false;
        }
    }
}
