using System.Windows;

namespace selriFen.WPF_VIEW.DialogBoxes
{
    /// <summary>
    /// Interaction logic for FilesOverwriteQuery.xaml
    /// </summary>
    public partial class FilesOverwriteQuery : Window
    {
        public FilesOverwriteQuery()
        {
            InitializeComponent();
        }
    }
}
