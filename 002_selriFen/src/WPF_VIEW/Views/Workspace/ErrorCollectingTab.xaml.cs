using System.Windows.Controls;

namespace selriFen.WPF_View.Views.Workspace
{
    /// <summary>
    /// The tab of the errors collected by the client (ErrorCollectingVM).
    /// </summary>
    public partial class ErrorCollectingTab : UserControl
    {
        public ErrorCollectingTab()
        {
            InitializeComponent();
        }
    }
}
