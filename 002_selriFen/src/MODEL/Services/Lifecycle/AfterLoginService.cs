/*
 * Prepares the model layer once a login has succeeded. Open first registers the login's service
 * facade and its schedule facade in the container. It then registers and opens the model services,
 * which can draw on that facade, and joins the windows that need both. Last, it runs DoActions,
 * which resolves a service registered earlier, so these steps cannot be reordered.
 */
using System.Threading;
using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using IBardClient.WPF_Model;
using selriFen.MODEL.Standard;
using Utils;

namespace selriFen.MODEL.Services.Lifecycle
{
  public class AfterLoginService
  {
    public void Open()
    {
      InitLogicProviders();
      InitServices();
      // The database backup wizard, the encryption key, invitation and log pack windows are injected
      // with the facade or the services, so their windows are joined only once those are registered.
      ViewContainer.AssemblyWindowAndVM<WPF_View.Views.Wizards.DBBackupWizard.DBBackupWizardWindow, WPF_ViewModels.ViewModels.WizardVMs.DBBackupWizardVM>();
      ViewContainer.AssemblyWindowAndVM<WPF_View.Views.GenerateCypherKeyWindow, WPF_ViewModels.ViewModels.Workspace.ModalWindows.GenerateCypherKeyVM>();
      ViewContainer.AssemblyWindowAndVM<WPF_View.Views.LoadCypherKeyWindow, WPF_ViewModels.ViewModels.Workspace.ModalWindows.LoadCypherKeyVM>();
      ViewContainer.AssemblyWindowAndVM<WPF_View.Views.WebBrowserWindow, VIEW_MODEL.Windows.ShowInvitationWindowVM>(w => w.SetBinding(WPF_View.Views.WebBrowserWindow.URLProperty, "InvitationURL"));
      ViewContainer.AssemblyWindowAndVM<WPF_View.Views.OpenLogsLocalizationsWindow, WPF_ViewModels.ViewModels.OpenLogsLocalizationsWindowVM>();
      DoActions();
    }

    private void DoActions()
    {
      // SettingsService is only registered in InitServices, so this resolve depends on Open's
      // earlier steps.
      var settingsService = ModelContainer.Resolve<SettingsService>();

      // Fills in the computer name on a thread-pool thread without waiting for it. An empty or
      // null stored name is replaced with this machine's name. Any exception is logged, because an
      // unhandled one on a pool thread would end the process.
      ThreadPool.QueueUserWorkItem(state =>
        {
          try
          {
            string name = settingsService.ComputerName;

            if (string.IsNullOrEmpty(name))
            {
              settingsService.ComputerName = System.Environment.MachineName;
            }
          }
          catch (System.Exception e)
          {
            Logger.WriteException(e);
          }
        });

      // Runs right away, without waiting for the queued work above.
      var errorCollectingService = ModelContainer.Resolve<ErrorCollectingService>();
      errorCollectingService.Clear();
    }

    private void InitLogicProviders()
    {
      var loginService = ModelContainer.Resolve<LoginService>();

      // Registering the facade instances lets services built later receive them through injection;
      // for example, FileDetailsService.Inject takes an IServiceFacade.
      ModelContainer.RegisterInstance(loginService.ServiceFacade);
      ModelContainer.RegisterInstance(loginService.ServiceFacade.ScheduleFacade);

      Logger.WriteText(loginService.ServiceFacade.BackgroundSynchronization.ToString());
    }

    private void InitServices()
    {
      // Each service is registered and its instance opened right away, in this order. UserService,
      // at the end, is only registered and never opened.
      SchedulesService schedulesService = ModelContainer
          .RegisterService<SchedulesService, SchedulesService>();
      schedulesService.Open();

      FiltersService filterService = ModelContainer
          .RegisterService<FiltersService, FiltersService>();
      filterService.Open();

      BackupTasksService backupTasksService = ModelContainer
          .RegisterService<BackupTasksService, BackupTasksService>();
      backupTasksService.Open();

      SettingsService settingsService = ModelContainer
          .RegisterService<SettingsService, SettingsService>();
      settingsService.Open();

      StatusService statusService = ModelContainer
          .RegisterService<StatusService, StatusService>();
      statusService.Open();

      ShareService shareService = ModelContainer.RegisterService<ShareService, ShareService>();
      shareService.Open();
      
      VersioningService versioningService = ModelContainer
          .RegisterService<VersioningService, VersioningService>();
      versioningService.Open();

      ReportingService reportingService = ModelContainer
          .RegisterService<ReportingService, ReportingService>();
      reportingService.Open();

      FileDetailsService fileDetailsService = ModelContainer
         .RegisterService<FileDetailsService, FileDetailsService>();
      fileDetailsService.Open();

      ModelContainer
          .RegisterService<UserService, UserService>();
   }
  }
}
