/*
 * The window hosts a registration page whose address is bound one-way from the view-model's
 * RegistrationURL. It reacts to navigations only while visible. A navigation whose address
 * contains "registration-success" closes the view-model and opens the login window. One containing
 * "registration-failed" stops listening, shows the failure message and closes. Errors in that
 * handling are logged and do not stop the navigation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace selriFen.WPF_View.Views
{
    public class RegistrationWindow : WebBrowserWindow
    {
        static RegistrationWindow()
        {
            // Registers URL for this type with URLChanged as its change callback, so the binding
            // set in the instance constructor targets this registration.
            URLProperty = DependencyProperty.Register("URL", typeof(string), typeof(RegistrationWindow), new PropertyMetadata(null, URLChanged));
        }

        public RegistrationWindow()
        {
            this.Width = 785d;
            this.Height = 516d;
            this.Title = global::Language.Resource.RegisterWindowTitle;
            this.IsVisibleChanged += RegistrationWindow_IsVisibleChanged;
            // With no Source given, RegistrationURL is resolved against the DataContext.
            Binding url = new Binding("RegistrationURL");
            url.Mode = BindingMode.OneWay;
            this.SetBinding(URLProperty, url);
        }

        private void RegistrationWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A non-bool NewValue becomes null here and takes the unsubscribe branch.
            Boolean? newValue = e.NewValue as Boolean?;
            if (newValue== true && newValue.HasValue)
            {
                // Subscribing on show and removing on hide means navigations that happen while
                // hidden are ignored.
                browser.Navigating += browser_Navigating;
            }
            else
            {
                browser.Navigating -= browser_Navigating;
            }

        }
        
        private void browser_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            try
            {
                if (e.Uri == null)
                {
                    return;
                }

                var url = ((WPF_ViewModels.ViewModels.RegistrationWindowVM)DataContext).RegistrationURL;
                if (e.Uri.ToString().ToLower().Contains("registration-success"))
                {
                    ((WPF_ViewModels.ViewModels.RegistrationWindowVM)DataContext).Close();
                    ((WPF_ViewModels.ViewModels.RegistrationWindowVM)DataContext).OpenLoginWindow();
                }
                else if(e.Uri.ToString().ToLower().Contains("registration-failed"))
                {
                    // Detaching first keeps navigations triggered during the error and close from
                    // re-entering this handler.
                    browser.Navigating -= browser_Navigating;
                    ((WPF_ViewModels.ViewModels.RegistrationWindowVM)DataContext).ShowError(global::Language.Resource.RegistrationFailedMessage);
                    ((WPF_ViewModels.ViewModels.RegistrationWindowVM)DataContext).Close();
                }
            }
            catch (Exception ex)
            {
                // A DataContext that is not RegistrationWindowVM throws InvalidCastException,
                // which is only logged here.
                Utils.Logger.WriteException(ex);
            }
        }
    }
}
