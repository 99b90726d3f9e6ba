using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs;
using Unity;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Action
{
    /// <summary>
    /// The "add database backup" menu action: it opens the database backup wizard when the
    /// service's SQL Server backup is enabled, and tells the user otherwise.
    /// </summary>
    public class DBBackupWizardActionVM : BaseViewModel
    {
        private BackupTasksService _tasksService;

        [InjectionMethod]
        public void Inject(BackupTasksService tasksService)
        {
            _tasksService = tasksService;
        }

        /// <summary>
        /// The wizard to open, or null when database backup is not available.
        /// </summary>
        public DBBackupWizardVM ValidateAndGetWindowVM()
        {
            if (!_tasksService.IsDBBackupEnabled)
            {
                MessageBoxHelper.ShowError(Language.Resource.TT_DatabaseBackupMenuItemOnDisabled);
                return null;
            }
            return VMContainer.Resolve<DBBackupWizardVM>();
        }

        protected override void OnOpen()
        {
            DBBackupWizardVM wizard = ValidateAndGetWindowVM();
            if (wizard != null)
            {
                wizard.OpenDialog();
            }
            OnAllDataLoaded();
        }
    }
}
