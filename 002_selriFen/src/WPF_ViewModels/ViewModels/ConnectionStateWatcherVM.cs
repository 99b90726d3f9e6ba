using selriFen.WPF_Model.Services;
using ServiceClientCommon;
using Unity;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// Whether the logged service reaches the backup servers (the data provider and the transfer
    /// server), asked of the service on each read; false while nobody is logged on.
    /// </summary>
    public class ConnectionStateWatcherVM : BaseViewModel
    {
        private LoginService _loginService;

        public bool IsConnected
        {
            get
            {
                IServiceFacade facade = _loginService.LoginState == LoginState.Logged ? _loginService.ServiceFacade : null;
                if (facade == null)
                {
                    return false;
                }
                IServersAvaliabilityStateProvider availability = facade.ServersAvaliability;
                return availability != null && availability.IsDataProviderAlive && availability.IsRsyncAlive;
            }
        }

        [InjectionMethod]
        public void Inject(LoginService loginService)
        {
            _loginService = loginService;
        }
    }
}
