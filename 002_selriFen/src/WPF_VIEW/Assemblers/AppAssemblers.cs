using System.Windows;
using DefaultTheme;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.ViewModels;
using WpfThemes;

namespace selriFen.WPF_View.Assemblers
{
    /// <summary>
    /// Before the services start: the application object, the connector of view models and
    /// windows, and the message box window, so errors of the start can be shown.
    /// </summary>
    public class PreInitAssembler : BaseAssembler
    {
        private readonly App _app;

        public PreInitAssembler(App app)
        {
            _app = app;
        }

        public override void Assembly()
        {
            ViewContainer.RegisterInstance(_app);
            ModelContainer.RegisterInstance(new WindowVMConnector());
            ViewContainer.AssemblyWindowAndVM<Views.MessageBoxWindow, MessageBoxVM>();
        }
    }

    /// <summary>
    /// The theme: the default theme is registered as the ITheme and its dictionaries are merged
    /// into the application's resources.
    /// </summary>
    public class AppAssembler : BaseAssembler
    {
        public override void Assembly()
        {
            ITheme theme = new DefaultThemeDefinition();
            ViewContainer.RegisterInstance(theme);
            theme.ApplyTheme(Application.Current);
        }
    }

    /// <summary>
    /// After the main window is assembled: the client activator (ClientAPI) shows that window.
    /// </summary>
    public class AfterLoginAssembler : BaseAssembler
    {
        public override void Assembly()
        {
            ClientActivator.MainWindowViewModel = VMContainer.Resolve<MainWindowVM>();
        }
    }
}
