using System.IO;
using IBardSQLServerRestoreTool.Model;

namespace IBardSQLServerRestoreTool.ViewModel
{
    /// <summary>
    /// How the database is restored: its name on the target server, whether an existing database
    /// of that name may be overwritten, where downloads go and whether the backup files are
    /// deleted after a successful restore.
    /// </summary>
    class SettingsSelectionStepVM : BaseStepVM
    {
        string _newDatabaseName;
        bool _overwriteDatabaseIfExists;
        bool _removeAfterSuccess;
        string _temporaryDownloadFolder = Path.GetTempPath();

        public string NewDatabaseName
        {
            get { return _newDatabaseName; }
            set { Set(() => this.NewDatabaseName, ref _newDatabaseName, value); }
        }

        public bool OverwriteDatabaseIfExists
        {
            get { return _overwriteDatabaseIfExists; }
            set { Set(() => this.OverwriteDatabaseIfExists, ref _overwriteDatabaseIfExists, value); }
        }

        public bool RemoveAfterSuccess
        {
            get { return _removeAfterSuccess; }
            set { Set(() => this.RemoveAfterSuccess, ref _removeAfterSuccess, value); }
        }

        public string TemporaryDownloadFolder
        {
            get { return _temporaryDownloadFolder; }
            set { Set(() => this.TemporaryDownloadFolder, ref _temporaryDownloadFolder, value); }
        }

        public override BaseStepVM NextStep
        {
            get { return VMsContainer.GetVM<RestoringStepVM>(); }
        }
    }
}
