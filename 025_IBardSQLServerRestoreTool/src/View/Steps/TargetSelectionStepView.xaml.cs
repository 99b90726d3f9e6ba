using System;
using System.Windows;
using System.Windows.Controls;
using IBardSQLServerRestoreTool.Model;
using IBardSQLServerRestoreTool.ViewModel;

namespace IBardSQLServerRestoreTool.View.Steps
{
    /// <summary>
    /// The SQL Server to restore on and the login to use there.
    /// </summary>
    public partial class TargetSelectionStepView : UserControl
    {
        public TargetSelectionStepView()
        {
            InitializeComponent();
        }

        TargetSelectionStepVM VM
        {
            get { return (TargetSelectionStepVM)DataContext; }
        }

        void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            VM.Password = PasswordBox.Password;
        }

        void RefreshServersButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VM.RefreshServers();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowError(ex);
            }
        }
    }
}
