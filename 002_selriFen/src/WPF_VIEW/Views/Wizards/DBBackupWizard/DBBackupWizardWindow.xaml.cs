using System.Windows;
using System.Windows.Controls;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.DBBackupVMs;

namespace selriFen.WPF_View.Views.Wizards.DBBackupWizard
{
    /// <summary>
    /// The window of the database backup wizard (DBBackupWizardVM).
    /// </summary>
    public partial class DBBackupWizardWindow : Window
    {
        public DBBackupWizardWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The databases picked in the list are the step's SelectedDB.
        /// </summary>
        private void DatabasesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var vm = ((FrameworkElement)sender).DataContext as DBBackupDatabasesVM;
            if (vm == null)
                return;
            foreach (DatabaseEntry entry in e.RemovedItems)
                vm.SelectedDB.Remove(entry);
            foreach (DatabaseEntry entry in e.AddedItems)
                vm.SelectedDB.Add(entry);
        }
    }
}
