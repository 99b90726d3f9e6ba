/*
 * Opens a window on the UI dispatcher and blocks the calling thread until the window view model
 * raises Closed.
 */
using System;
using System.Windows;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using RalvoRix.Paths;
using selriFen.Infrastructure;
using selriFen.WPF_VIEW.Helpers.Icons;
using selriFen.WPF_ViewModels.Utils;

namespace selriFen.WPF_VIEW.Helpers
{
       public static class WindowViewModelExt
    {
        public static void OpenAndWaitForClose(this WPF_ViewModels.ViewModels.WindowViewModel wvm, Action openMethod, System.Windows.Threading.Dispatcher mainThreadDispatcher)
        {
                var closedEvent = new System.Threading.ManualResetEvent(false);
                var handler = new EventHandler<EventArgs>((a, b) => closedEvent.Set());
                // Subscribing before opening catches a close raised during openMethod. The
                // manual-reset event stays set, so WaitOne still returns if Set ran first.
                wvm.Closed += handler;

                mainThreadDispatcher.Invoke(openMethod);
                closedEvent.WaitOne();
                wvm.Closed -= handler;
        }
    }
}
