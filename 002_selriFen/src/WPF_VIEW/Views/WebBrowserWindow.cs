using System.Windows;
using System.Windows.Controls;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// A window that shows one web page: URL is navigated to whenever it changes.
    /// </summary>
    public class WebBrowserWindow : Window
    {
        public static DependencyProperty URLProperty =
            DependencyProperty.Register("URL", typeof(string), typeof(WebBrowserWindow), new PropertyMetadata(null, URLChanged));

        protected readonly WebBrowser browser;

        public WebBrowserWindow()
        {
            browser = new WebBrowser();
            Content = browser;
        }

        public string URL
        {
            get { return (string)GetValue(URLProperty); }
            set { SetValue(URLProperty, value); }
        }

        protected static void URLChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = (WebBrowserWindow)d;
            var url = e.NewValue as string;
            if (!string.IsNullOrEmpty(url))
            {
                window.browser.Navigate(url);
            }
        }
    }
}
