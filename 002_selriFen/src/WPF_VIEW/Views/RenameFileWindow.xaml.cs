using System.Windows;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// Interaction logic for RenameFileWindow.xaml
    /// </summary>
    public partial class RenameFileWindow : Window
    {
        public RenameFileWindow()
        {
            InitializeComponent();
        }
    }
}
