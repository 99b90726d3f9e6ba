using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.Utils;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// Registers the view models of the whole run that are not tied to a window of their own
    /// (the application, the tray icon, the connection state), so that every resolve gives the
    /// same one.
    /// </summary>
    public class InitVM : BaseViewModel
    {
        protected override void OnOpen()
        {
            VMContainer.RegisterViewModel<AppVM, AppVM>();
            VMContainer.RegisterViewModel<ConnectionStateWatcherVM, ConnectionStateWatcherVM>();
            VMContainer.RegisterViewModel<TaskbarIconVM, TaskbarIconVM>();
        }
    }
}
