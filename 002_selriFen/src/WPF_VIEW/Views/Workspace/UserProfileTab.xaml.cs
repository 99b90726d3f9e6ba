using System.Windows.Controls;

namespace selriFen.WPF_View.Views.Workspace
{
    /// <summary>
    /// Interaction logic for UserProfileTab.xaml
    /// </summary>
    public partial class UserProfileTab : UserControl
    {
        public UserProfileTab()
        {
            InitializeComponent();
        }
    }
}
