/*
 * Code-behind for a window that holds no logic of its own; the class only builds the window from
 * its XAML markup.
 */
namespace selriFen.WPF_View.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using IBardClient;
    using IBardClient.WPF_Model.Objects;
    using selriFen.UserControls;
    using selriFen.WPF_ViewModels.ViewModels;
    using selriFen.WPF_ViewModels.ViewModels.Windows;
    using Language;
    using Microsoft.Win32;
    using WpfUtil;
    using WpfUtil.Controls;

    /// <summary>
    /// GenerateCypherKeyWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class GenerateCypherKeyWindow : Window
    {
        public GenerateCypherKeyWindow()
        {
            // Must run first, since InitializeComponent creates the named elements declared in the
            // markup.
            this.InitializeComponent();
        }
    }
}
