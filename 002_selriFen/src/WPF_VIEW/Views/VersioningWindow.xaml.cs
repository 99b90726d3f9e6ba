using System.Windows;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// The versions of a remote file (VersioningWindowVM).
    /// </summary>
    public partial class VersioningWindow : Window
    {
        public VersioningWindow()
        {
            InitializeComponent();
        }
    }
}
