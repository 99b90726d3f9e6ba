/*
 * Base for tab view models. Unity injects the MainWindowVM, and subclasses can then close it
 * through CloseMainWindowVM, which needs that injection to have run first.
 */
using System.Windows;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.Utils;
using Unity;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    public class TabViewModel : BaseViewModel
    {
        private MainWindowVM _mainWindowVm;

        #region #region infrastructure methods

        protected void CloseMainWindowVM()
        {
            _mainWindowVm.Close();
        }

        [InjectionMethod]
        public void Inject(MainWindowVM mainWindowVm)
        {
            this._mainWindowVm = mainWindowVm;
        }
        #endregion
    }
}
