/*
 * Lets outside callers restore the stored main window or shut down the WPF application, both
 * through GUICommons.Invoke. MainWindowViewModel must be set before ShowMainWindow runs.
 */
using System.Windows;
using ServiceClientCommon.API;
using WpfUtil.Helpers;
using selriFen.WPF_ViewModels.ViewModels;

namespace selriFen.WPF_View
{
    public class ClientActivator : IClientActivator
    {
        private static WindowViewModel _mainWindowViewModel;

        /// <summary>
        /// Used to show main WindowViewModel to user, if VM was closed earlier
        /// </summary>
        internal static WindowViewModel MainWindowViewModel
        {
            get { return _mainWindowViewModel; }
            set { _mainWindowViewModel = value; }
        }
        public override void ShowMainWindow()
        {
            GUICommons.Invoke(() =>
            {
                // Resetting to Normal before Open brings a minimized window back restored.
                MainWindowViewModel.WindowState = WindowState.Normal;
                MainWindowViewModel.Open();
            });
        }
        public override void Shutdown()
        {
            GUICommons.Invoke(() => Application.Current.Shutdown());
        }

    }
}
