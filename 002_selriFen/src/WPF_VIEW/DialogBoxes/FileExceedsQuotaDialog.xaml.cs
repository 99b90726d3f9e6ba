using System.Windows;

namespace selriFen.WPF_VIEW.DialogBoxes
{
    /// <summary>
    /// Interaction logic for FileExceedsQuotaDialog.xaml
    /// </summary>
    public partial class FileExceedsQuotaDialog : Window
    {
        public FileExceedsQuotaDialog()
        {
            InitializeComponent();
        }
    }
}
