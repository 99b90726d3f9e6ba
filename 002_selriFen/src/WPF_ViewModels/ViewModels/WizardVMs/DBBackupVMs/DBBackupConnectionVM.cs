using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.DBBackupVMs
{
    /// <summary>
    /// First step of the database backup wizard (AddDatabasePathsTab): the SQL Server, how to sign
    /// in to it, and the remote folder for the backups. The server list comes from the service's
    /// SQL Server backup feature.
    /// </summary>
    public class DBBackupConnectionVM : BaseViewModel
    {
        private readonly ObservableCollection<string> _servers = new ObservableCollection<string>();
        private string _selectedServer;
        private AuthenticationType _authenticationType = AuthenticationType.Windows;
        private string _login;
        private string _password;
        private string _iBardPath;

        public DBBackupViewModelsBridge VMBridge { private get; set; }

        public ObservableCollection<string> ServersList
        {
            get { return _servers; }
        }

        public string SelectedServer
        {
            get { return _selectedServer; }
            set { _selectedServer = value; OnPropertyChanged("SelectedServer"); }
        }

        public AuthenticationType AuthenticationType
        {
            get { return _authenticationType; }
            set { _authenticationType = value; OnPropertyChanged("AuthenticationType"); }
        }

        public string Login
        {
            get { return _login; }
            set { _login = value; OnPropertyChanged("Login"); }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; OnPropertyChanged("Password"); }
        }

        public string IBardPath
        {
            get { return _iBardPath; }
            set { _iBardPath = value; OnPropertyChanged("IBardPath"); }
        }

        protected override void OnFirstOpen()
        {
            foreach (string server in VMBridge.SQLBackupFeature.SQLServerInfo.GetServers())
            {
                if (!_servers.Contains(server))
                {
                    _servers.Add(server);
                }
            }
            if (_selectedServer == null)
            {
                foreach (string server in _servers)
                {
                    SelectedServer = server;
                    break;
                }
            }
        }

        public override string this[string columnName]
        {
            get
            {
                string msg = null;
                if (columnName == "SelectedServer" && String.IsNullOrEmpty(SelectedServer))
                {
                    msg = "";
                }
                if (columnName == "Login" && AuthenticationType == AuthenticationType.SQLServer && String.IsNullOrEmpty(Login))
                {
                    msg = "";
                }
                if (columnName == "IBardPath" && String.IsNullOrEmpty(IBardPath))
                {
                    msg = "";
                }
                if (msg != null)
                {
                    ErrorCollection.AddError(columnName, msg);
                }
                else if (columnName == "SelectedServer" || columnName == "Login" || columnName == "IBardPath")
                {
                    ErrorCollection.RemoveError(columnName);
                }
                OnValidated(null);
                return msg;
            }
        }
    }
}
