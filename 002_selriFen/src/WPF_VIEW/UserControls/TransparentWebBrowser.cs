using System.Windows;
using System.Windows.Controls;

namespace selriFen.WPF_VIEW.UserControls.TransparentWebBrowser
{
    /// <summary>
    /// A web page shown inside a tab (RecommendTab): the browser control is its content and it goes
    /// to URL whenever URL is set.
    /// </summary>
    public class TransparentWebBrowser : ContentControl
    {
        public static readonly DependencyProperty URLProperty =
            DependencyProperty.Register("URL", typeof(string), typeof(TransparentWebBrowser), new PropertyMetadata(null, OnURLChanged));

        public TransparentWebBrowser()
        {
            BrowserControl = new WebBrowser();
            Content = BrowserControl;
        }

        public WebBrowser BrowserControl { get; private set; }

        public string URL
        {
            get { return (string)GetValue(URLProperty); }
            set { SetValue(URLProperty, value); }
        }

        private static void OnURLChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var url = e.NewValue as string;
            if (!string.IsNullOrEmpty(url))
                ((TransparentWebBrowser)d).BrowserControl.Navigate(url);
        }
    }
}
