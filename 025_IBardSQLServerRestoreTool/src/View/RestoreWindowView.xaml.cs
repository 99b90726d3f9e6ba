using System.Windows;
using System.Windows.Controls;
using IBardSQLServerRestoreTool.ViewModel;

namespace IBardSQLServerRestoreTool.View
{
    /// <summary>
    /// The current step of the restore window with the Back and Next buttons.
    /// </summary>
    public partial class RestoreWindowView : UserControl
    {
        public RestoreWindowView()
        {
            InitializeComponent();
        }

        void BackButton_Click(object sender, RoutedEventArgs e)
        {
            ((RestoreWindowVM)DataContext).GoBack();
        }

        void NextButton_Click(object sender, RoutedEventArgs e)
        {
            ((RestoreWindowVM)DataContext).GoNext();
        }
    }
}
