/*
 * Code-behind for the proxy settings tab, which only loads its XAML and leaves behaviour to
 * bindings.
 */
using System.Windows;
using System.Windows.Controls;
using WpfUtil.MoreConverters;

namespace selriFen.WPF_View.Views.Workspace
{
    /// <summary>
    /// Interaction logic for ProxySettingsTab.xaml
    /// </summary>
    public partial class ProxySettingsTab : UserControl
    {
        public ProxySettingsTab()
        {
            InitializeComponent();
        }

    }
}
