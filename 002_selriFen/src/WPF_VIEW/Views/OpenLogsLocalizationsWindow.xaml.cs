using System.Windows;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// Shows the log pack prepared for a report (OpenLogsLocalizationsWindowVM).
    /// </summary>
    public partial class OpenLogsLocalizationsWindow : Window
    {
        public OpenLogsLocalizationsWindow()
        {
            InitializeComponent();
        }
    }
}
