using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using Utils;

namespace IBardSQLServerRestoreTool.Model
{
    /// <summary>
    /// Shows the tool's messages on the UI thread (App stores its dispatcher at startup). 002's
    /// helper of the same name lives in clientApp.exe and opens its own Unity-resolved dialog, so it
    /// can't be referenced here. Without a dispatcher (no App, as in tests) a message is only logged.
    /// </summary>
    static class MessageBoxHelper
    {
        public static Dispatcher guiDispatcher;

        public static void ShowInfo(string message)
        {
            Show(message, Properties.Resources.Info, false);
        }

        public static void ShowError(Exception exception)
        {
            Logger.WriteException(exception);
            Show(exception.Message, Properties.Resources.Error, true);
        }

        static void Show(string message, string caption, bool error)
        {
            if (guiDispatcher == null)
            {
                Logger.WriteText("{0}: {1}", caption, message);
                return;
            }
            ShowOnGuiThread(message, caption, error);
        }

        /// <summary>Kept apart so that a run without WPF (Mono) never compiles the WPF calls.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ShowOnGuiThread(string message, string caption, bool error)
        {
            guiDispatcher.Invoke(new Action(() => MessageBox.Show(message, caption, MessageBoxButton.OK,
                error ? MessageBoxImage.Error : MessageBoxImage.Information)));
        }
    }
}
