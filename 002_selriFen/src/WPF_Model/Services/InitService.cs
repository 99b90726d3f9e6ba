/*
 * Bootstraps the client model on the calling thread. It binds a WPF GUI provider to that thread's
 * current dispatcher and registers the startup services in ModelContainer, opening some of them at
 * once. It also hooks login success, so the post-login services start only after a user signs in.
 */
using System.Windows.Threading;
using IBardClient.WPF_Model;
using IBardClient.WPF_Model.Objects;
using JalraNia.HighLevelLogic.GUI;
using selriFen.Infrastructure;
using selriFen.MODEL.Services.Lifecycle;
using selriFen.Properties;
using selriFen.WPF_Model.Services;
using Utils;
using selriFen.MODEL.Standard;

namespace selriFen.WPF_Model.Services
{
    public class InitService
    {
        private LoginService _loginService;

        public void Open()
        {
            var dispatcher = Dispatcher.CurrentDispatcher;
            var guiProvider = new WpfGuiProvider(dispatcher);
            ModelContainer.RegisterInstance<IGuiProvider>(guiProvider);

            ModelContainer.RegisterService<AppService, AppService>();
            ModelContainer.RegisterAndOpenService<AutoUpdaterService, AutoUpdaterService>();
            ModelContainer.RegisterAndOpenService<LinksService, LinksService>();
            
            ModelContainer.RegisterAndOpenService<ErrorCollectingService, ErrorCollectingService>();
            // One DeviceChangeService instance is registered under both interfaces, so calls made
            // through the receiver reach subscribers of the notification service.
            var deviceChageService = ModelContainer.RegisterService<IDeviceChangeNotificationService, DeviceChangeService>();
            ModelContainer.RegisterInstance<IDeviceChangeReciverService>(deviceChageService);
            _loginService = ModelContainer.RegisterService<LoginService, LoginService>();
            ModelContainer.RegisterService<RemoteActionsService, RemoteActionsService>();

            RegisterEvents();
        }

        private void RegisterEvents() 
        {
            // A new AfterLoginService is created and opened on each successful-login event.
            _loginService.LogingSuccessful += (a, b) => new AfterLoginService().Open();
        }
    }
}
