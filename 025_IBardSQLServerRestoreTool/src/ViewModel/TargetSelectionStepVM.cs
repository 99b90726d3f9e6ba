using System.Collections.ObjectModel;
using System.Data;
using IBardSQLServerRestoreTool.Model;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using Microsoft.SqlServer.Management.Smo;

namespace IBardSQLServerRestoreTool.ViewModel
{
    /// <summary>
    /// The SQL Server the database is restored on, and how to log on to it.
    /// </summary>
    class TargetSelectionStepVM : BaseStepVM
    {
        string _selectedServer = "(local)";
        AuthenticationType _authenticationType;
        string _login;

        public TargetSelectionStepVM()
        {
            Servers = new ObservableCollection<string>();
        }

        public ObservableCollection<string> Servers { get; private set; }

        public string SelectedServer
        {
            get { return _selectedServer; }
            set { Set(() => this.SelectedServer, ref _selectedServer, value); }
        }

        public AuthenticationType AuthenticationType
        {
            get { return _authenticationType; }
            set { Set(() => this.AuthenticationType, ref _authenticationType, value); }
        }

        public string Login
        {
            get { return _login; }
            set { Set(() => this.Login, ref _login, value); }
        }

        /// <summary>Set by the view's password box.</summary>
        public string Password { get; set; }

        public override BaseStepVM NextStep
        {
            get { return VMsContainer.GetVM<SettingsSelectionStepVM>(); }
        }

        /// <summary>Lists the SQL Servers that answer on the network.</summary>
        public void RefreshServers()
        {
            Servers.Clear();
            foreach (DataRow server in SmoApplication.EnumAvailableSqlServers().Rows)
            {
                Servers.Add((string)server["Name"]);
            }
        }
    }
}
