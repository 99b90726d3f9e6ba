using System.Windows;
using selriFen.VIEW_MODEL.Workspace.Items;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// Edits a SQL Server backup task of the task list (ConfigureSQLServerWindowVM).
    /// </summary>
    public partial class ConfigureSQLServerWindow : Window
    {
        public ConfigureSQLServerWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A PasswordBox cannot be bound: the password is handed to the task as it is typed.
        /// </summary>
        void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var task = TaskPanel.DataContext as TaskSQLServerVM;
            if (task != null)
                task.Password = PasswordBox.Password;
        }
    }
}
