using System.Windows;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// Sharing of a remote file or folder with other users (ShareFileVM).
    /// </summary>
    public partial class ShareFileWindow : Window
    {
        public ShareFileWindow()
        {
            InitializeComponent();
        }
    }
}
