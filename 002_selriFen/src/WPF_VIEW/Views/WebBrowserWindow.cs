using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// A window that shows one web page: URL is navigated to whenever it changes. Below it are the
    /// view model's two custom commands (WebBrowserWindowWM).
    /// </summary>
    public class WebBrowserWindow : Window
    {
        public static DependencyProperty URLProperty =
            DependencyProperty.Register("URL", typeof(string), typeof(WebBrowserWindow), new PropertyMetadata(null, URLChanged));

        protected readonly WebBrowser browser;

        public WebBrowserWindow()
        {
            browser = new WebBrowser();
            var commands = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            commands.Children.Add(CommandButton(1));
            commands.Children.Add(CommandButton(2));
            DockPanel.SetDock(commands, Dock.Bottom);
            var panel = new DockPanel();
            panel.Children.Add(commands);
            panel.Children.Add(browser);
            Content = panel;
        }

        static Button CommandButton(int number)
        {
            var button = new Button();
            button.SetBinding(Button.CommandProperty, "CustomCommand" + number);
            button.SetBinding(ContentControl.ContentProperty, "CustomCommandName" + number);
            button.SetBinding(UIElement.IsEnabledProperty, "CustomCommandEnabled" + number);
            // Collapsed for a view model with no custom commands (RegistrationWindowVM).
            button.SetBinding(UIElement.VisibilityProperty, new Binding("CustomCommandVisibility" + number) { FallbackValue = Visibility.Collapsed });
            button.SetBinding(FrameworkElement.ToolTipProperty, "CustomCommandTooltip" + number);
            return button;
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
