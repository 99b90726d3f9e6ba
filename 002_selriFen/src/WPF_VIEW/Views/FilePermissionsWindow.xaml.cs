using System.Windows;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// The permissions of a remote element (FilePermissionsVM).
    /// </summary>
    public partial class FilePermissionsWindow : Window
    {
        public FilePermissionsWindow()
        {
            InitializeComponent();
        }
    }
}
