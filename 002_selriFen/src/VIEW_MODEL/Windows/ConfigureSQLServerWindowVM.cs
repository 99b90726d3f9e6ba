using System.Windows.Input;
using selriFen.VIEW_MODEL.Workspace.Items;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels;

namespace selriFen.VIEW_MODEL.Windows
{
    /// <summary>
    /// The window that edits a SQL Server backup task; OK saves the task through its view model.
    /// </summary>
    internal class ConfigureSQLServerWindowVM : WindowViewModel
    {
        public TaskSQLServerVM SQLServerVM { get; set; }

        public ICommand OKCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    SQLServerVM.Save();
                    DialogResult = true;
                    Close();
                });
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    DialogResult = false;
                    Close();
                });
            }
        }
    }
}
