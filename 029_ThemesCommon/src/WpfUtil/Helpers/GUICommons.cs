using System;
using System.Windows;

namespace WpfUtil.Helpers
{
    /// <summary>
    /// Runs work on the user interface thread and brings windows to the front.
    /// </summary>
    public static class GUICommons
    {
        /// <summary>
        /// Runs the action on the application's UI thread and waits for it; on that thread (or
        /// with no application) it runs at once.
        /// </summary>
        public static void Invoke(Action action)
        {
            Application app = Application.Current;
            if (app == null || app.Dispatcher.CheckAccess())
                action();
            else
                app.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// Shows the window, restores it when minimized and activates it.
        /// </summary>
        public static void ShowAndActivate(Window window)
        {
            window.Show();
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
            window.Activate();
        }
    }
}
