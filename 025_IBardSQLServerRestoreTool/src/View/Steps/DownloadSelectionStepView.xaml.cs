using System;
using System.Windows;
using System.Windows.Controls;
using IBardSQLServerRestoreTool.Model;
using IBardSQLServerRestoreTool.ViewModel;
using IBardSQLServerRestoreTool.ViewModel.RemoteDBBackups;

namespace IBardSQLServerRestoreTool.View.Steps
{
    /// <summary>
    /// Log on to the account and choose the database backup (and its file) to restore.
    /// </summary>
    public partial class DownloadSelectionStepView : UserControl
    {
        public DownloadSelectionStepView()
        {
            InitializeComponent();
        }

        DownloadSelectionStepVM VM
        {
            get { return (DownloadSelectionStepVM)DataContext; }
        }

        void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            VM.Password = PasswordBox.Password;
        }

        void ConnectButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VM.Connect();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowError(ex);
            }
        }

        void BackupsTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var backup = e.NewValue as RemoteDBBackup;
            if (backup != null)
            {
                VM.SelectedBackup = backup;
            }
        }
    }
}
