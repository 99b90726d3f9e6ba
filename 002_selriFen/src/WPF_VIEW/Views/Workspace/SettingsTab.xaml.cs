using System.Windows;
using System.Windows.Controls;

namespace selriFen.WPF_View.Views.Workspace
{
    /// <summary>
    /// Interaction logic for SettingsTab.xaml
    /// </summary>
    public partial class SettingsTab : UserControl
    {
        /// <summary>
        /// Only loads the markup; the startup and auto-login check boxes have no handlers here.
        /// </summary>
        public SettingsTab()
        {
            InitializeComponent();
        }

    }
}
