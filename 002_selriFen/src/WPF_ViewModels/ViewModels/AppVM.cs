using System;
using System.Windows;
using Hardcodet.Wpf.TaskbarNotification;
using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using selriFen.WPF_VIEW.Helpers;
using Unity;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// The application: on open it logs on with the default profile of this Windows user (or
    /// opens the login window when there is none) and runs the WPF application until Exit. A
    /// successful log-on opens the main window (not when the client was started by the system at
    /// log-on, -autostart); a log-out closes it and raises Logout, on which the login window
    /// opens again.
    /// </summary>
    public class AppVM : BaseViewModel
    {
        private LoginService _loginService;

        public event EventHandler<EventArgs> Logout;

        protected override void OnFirstOpen()
        {
            _loginService.LogingSuccessful += LoginService_LogingSuccessful;
            _loginService.LogingOut += LoginService_LogingOut;
        }

        protected override void OnOpen()
        {
            if (_loginService.BeginTryToLogOnAutomaticallyAndStartService() == null)
            {
                VMContainer.Resolve<LoginVM>().Open();
            }
            Application.Current.Run();
        }

        public void Exit()
        {
            DispatcherExt.Invoke(() =>
            {
                if (ViewContainer.Instance.IsRegistered<TaskbarIcon>())
                {
                    ViewContainer.Resolve<TaskbarIcon>().Dispose();
                }
                Application.Current.Shutdown();
            });
        }

        private void LoginService_LogingSuccessful(object sender, LogingEndedEventArgs e)
        {
            if (IBardClient.Program.Autostart)
            {
                return;
            }
            DispatcherExt.Invoke(() =>
            {
                var mainWindowVM = VMContainer.Resolve<MainWindowVM>();
                mainWindowVM.Open();
                mainWindowVM.SwitchToDefaultTab();
            });
        }

        private void LoginService_LogingOut(object sender, EventArgs e)
        {
            DispatcherExt.Invoke(() =>
            {
                VMContainer.Resolve<MainWindowVM>().Close();
                EventHandler<EventArgs> handler = Logout;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            });
        }

        [InjectionMethod]
        public void Inject(LoginService loginService)
        {
            _loginService = loginService;
        }
    }
}
