/*
 * The main window gets the restore view model from VMsContainer, opens it, and binds to it.
 */
using System.Windows;
using IBardSQLServerRestoreTool.Model;
using IBardSQLServerRestoreTool.ViewModel;
using Utils;

namespace IBardSQLServerRestoreTool.View.Windows
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            var restoreWindow = VMsContainer.GetVM<RestoreWindowVM>();
            restoreWindow.Open();
            // Set after Open, so bindings first see the opened view model.
            this.DataContext = restoreWindow;
        }
    }
}
