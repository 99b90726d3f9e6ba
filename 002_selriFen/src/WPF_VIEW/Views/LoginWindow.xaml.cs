/*
 * Code-behind for the login window: any edit to the logon text clears the view model's selected
 * profile, hovering a credentials button marks that entry as focused, and typed passwords are
 * copied into the view model. The view model is reached by casting DataContext, so it must already
 * be a LoginVM.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using selriFen.WPF_ViewModels.ViewModels;
using System.Windows.Resources;
using System.ServiceModel;
using Language;
using JalraNia;
using RalvoRix;
using selriFen.WPF_ViewModels;
using IBardHighLevel;
using Utils;
using WpfUtil.MoreConverters;

using selriFen.WPF_Model.Objects;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A DataContext that is not a LoginVM makes this cast throw.
        /// </summary>
        private void ResetSelectedProfile()
        {
            ((LoginVM)DataContext).SelectedProfile = null;
        }

        private void LogOn_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab and Return keep the chosen profile; any other key reaching KeyDown clears it.
            if (e.Key == Key.Tab || e.Key == Key.Return)
                return;

            ResetSelectedProfile();
        }

        private void LogOn_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Back and Delete are caught in the tunnelling preview pass, so they clear the profile
            // here as well as in LogOn_KeyDown.
            if (e.Key == Key.Back || e.Key == Key.Delete)
                ResetSelectedProfile();
        }

        /// <summary>
        /// The as-casts give null if the sender or its DataContext has another type, and then the
        /// assignment throws.
        /// </summary>
        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            ((sender as FrameworkElement).DataContext as IB24CredentialsVM).HasFocus = true;
        }

        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            ((sender as FrameworkElement).DataContext as IB24CredentialsVM).HasFocus = false;
        }

        /// <summary>
        /// A PasswordBox does not bind its password: it is handed to the view model as typed.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((LoginVM)DataContext).Password = ((PasswordBox)sender).Password;
        }

    }

}
