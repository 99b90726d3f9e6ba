using System.Collections.Generic;
using System.Collections.ObjectModel;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.DBBackupVMs
{
    /// <summary>
    /// Second step of the database backup wizard: the databases of the server chosen on the first
    /// step, read from the service with that step's credentials, and those the user picks.
    /// </summary>
    public class DBBackupDatabasesVM : BaseViewModel
    {
        private ICollection<DatabaseEntry> _databases = new List<DatabaseEntry>();
        private readonly ObservableCollection<DatabaseEntry> _selectedDB = new ObservableCollection<DatabaseEntry>();

        public DBBackupViewModelsBridge VMBridge { private get; set; }

        public DBBackupDatabasesVM()
        {
            _selectedDB.CollectionChanged += (sender, args) => Validate();
        }

        public ICollection<DatabaseEntry> Databases
        {
            get { return _databases; }
        }

        public ObservableCollection<DatabaseEntry> SelectedDB
        {
            get { return _selectedDB; }
        }

        protected override void OnOpen()
        {
            ISQLServerInfo info = VMBridge.SQLBackupFeature.SQLServerInfo;
            _databases = VMBridge.AuthenticationType == AuthenticationType.SQLServer
                ? info.GetDatabases(VMBridge.SelectedSQLServer, VMBridge.ServerLogin, VMBridge.ServerPassword)
                : info.GetDatabases(VMBridge.SelectedSQLServer);
            OnPropertyChanged("Databases");
            Validate();
        }

        public override string this[string columnName]
        {
            get
            {
                if (columnName == "SelectedDB")
                {
                    if (_selectedDB.Count == 0)
                    {
                        ErrorCollection.AddError(columnName, "");
                        return "";
                    }
                    ErrorCollection.RemoveError(columnName);
                }
                return null;
            }
        }
    }
}
