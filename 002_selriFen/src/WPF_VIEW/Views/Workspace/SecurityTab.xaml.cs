using System.Windows;
using System.Windows.Controls;
using WpfUtil.MoreConverters;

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

        /// <summary>
        /// A PasswordBox can't bind its Password: each box hands its text to the view model's
        /// property named in its Tag.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            DataContext.GetType().GetProperty((string)box.Tag).SetValue(DataContext, box.Password, null);
        }

    }
}
