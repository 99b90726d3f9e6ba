using System.Windows;
using System.Windows.Controls;
using WpfUtil.MoreConverters;
using ThemesCommon.Language;
using IBardValueConverters;
using PersistentPropertyChanged;

namespace selriFen.WPF_View.Views.Workspace
{
    /// <summary>
    /// Interaction logic for SecurityTab.xaml
    /// </summary>
    public partial class SecurityTab : UserControl
    {
        /// <summary>
        /// Only loads the markup; the password and key buttons have no handlers here.
        /// </summary>
        public SecurityTab()
        {
            InitializeComponent();
        }

    }
}
