using System.Windows.Input;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.Utils;

namespace selriFen.WPF_ViewModels.ViewModels.ContextMenu
{
    /// <summary>
    /// The tray icon's menu: open the window (as a click on the icon does), log out, exit.
    /// </summary>
    public class ContextMenuVM : BaseViewModel
    {
        private ICommand _logoutCommand;
        private ICommand _exitCommand;

        public ICommand OpenCommand
        {
            get { return VMContainer.Resolve<TaskbarIconVM>().OnLeftClickCommand; }
        }

        public ICommand LogoutCommand
        {
            get { return LazyInit(ref _logoutCommand, () => new RelayCommand(param => VMContainer.Resolve<LoginVM>().Logout())); }
        }

        public ICommand ExitCommand
        {
            get { return LazyInit(ref _exitCommand, () => new RelayCommand(param => VMContainer.Resolve<AppVM>().Exit())); }
        }
    }
}
