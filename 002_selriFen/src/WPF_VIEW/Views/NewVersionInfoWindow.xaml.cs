using System.Windows;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// Interaction logic for NewVersionInfoWindow.xaml
    /// </summary>
    public partial class NewVersionInfoWindow : Window
    {
        public NewVersionInfoWindow()
        {
            InitializeComponent();
        }
    }
}
