/*
 * Code-behind for the settings tab that gives three sub-panels view models of their own. On
 * Loaded, each view model is resolved from VMContainer, opened and set as that panel's
 * DataContext. On Unloaded, each panel's view model is closed.
 */
using System.Windows;
using System.Windows.Controls;

namespace selriFen.WPF_View.Views.Workspace
{
    /// <summary>
    /// Interaction logic for SettingsTab.xaml
    /// </summary>
    public partial class SettingsTab : UserControl
    {
        public SettingsTab()
        {
            InitializeComponent();
            // The backup, connection and graphics settings are view models of their own: opened
            // with the tab and closed with it.
            Loaded += (sender, args) =>
            {
                BackupSettingsPanel.DataContext = Open<selriFen.WPF_ViewModels.ViewModels.Workspace.BackupSettingsVM>();
                ConnectionSettingsPanel.DataContext = Open<selriFen.WPF_ViewModels.ViewModels.Workspace.ConnectionSettingsVM>();
                GraphicsSettingsPanel.DataContext = Open<selriFen.VIEW_MODEL.Workspace.GraphicsSettingsVM>();
            };
            Unloaded += (sender, args) =>
            {
                foreach (var panel in new FrameworkElement[] { BackupSettingsPanel, ConnectionSettingsPanel, GraphicsSettingsPanel })
                {
                    // A DataContext that is null or not a BaseViewModel is skipped, not closed.
                    var vm = panel.DataContext as selriFen.WPF_ViewModels.ViewModels.BaseViewModel;
                    if (vm != null)
                        vm.Close();
                }
            };
        }

        private static T Open<T>() where T : selriFen.WPF_ViewModels.ViewModels.BaseViewModel, new()
        {
            // Open is called before the view model is returned, so the panel is given an instance
            // that is already open.
            var vm = selriFen.Infrastructure.VMContainer.Resolve<T>();
            vm.Open();
            return vm;
        }

    }
}
