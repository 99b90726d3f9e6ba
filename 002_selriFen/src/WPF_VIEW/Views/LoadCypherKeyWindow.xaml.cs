/*
 * Code-behind for a window with no logic of its own; the constructor only loads the window's XAML
 * markup.
 */
namespace selriFen.WPF_View.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using IBardClient;
    using selriFen.WPF_ViewModels.ViewModels;
    using selriFen.WPF_ViewModels.ViewModels.Windows;
    using Language;
    using Microsoft.Win32;
    using WpfUtil;
    using WpfUtil.Controls;

    /// <summary>
    /// LoadCypherKeyWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class LoadCypherKeyWindow : Window
    {
        public LoadCypherKeyWindow()
        {
            // Named elements from the markup exist only after this call.
            this.InitializeComponent();
        }
    }
}
