using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using galraRix.Api;
using galraRix.Api.Structures;
using IBardSQLServerRestoreTool.Model;
using IBardSQLServerRestoreTool.ViewModel.RemoteDBBackups;
using RalvoRix;
using RalvoRix.Paths;

namespace IBardSQLServerRestoreTool.ViewModel
{
    /// <summary>
    /// Logs on to the account through the service's API, lists the database backups kept there
    /// (computer, server, database) and picks the files to download: the chosen file and, for a
    /// differential one, the full file it builds on. The client's "restore" command starts the tool
    /// with the backup to preselect (-ssid, -ssrv, -sdb) and the account (-ib24user).
    /// </summary>
    class DownloadSelectionStepVM : BaseStepVM
    {
        string _login;
        RemoteDBBackup _selectedBackup;
        DBBackupFile _selectedBackupFile;
        string _startComputerSid;
        string _startServer;
        string _startDatabase;

        public DownloadSelectionStepVM()
        {
            Computers = new ObservableCollection<RemoteComputer>();
        }

        public ObservableCollection<RemoteComputer> Computers { get; private set; }

        public string Login
        {
            get { return _login; }
            set { Set(() => this.Login, ref _login, value); }
        }

        /// <summary>Set by the view's password box.</summary>
        public string Password { get; set; }

        /// <summary>Choosing a database chooses its newest backup file and names the restored database after it.</summary>
        public RemoteDBBackup SelectedBackup
        {
            get { return _selectedBackup; }
            set
            {
                Set(() => this.SelectedBackup, ref _selectedBackup, value);
                if (value != null)
                {
                    VMsContainer.GetVM<SettingsSelectionStepVM>().NewDatabaseName = value.DatabaseName;
                }
                SelectedBackupFile = value == null ? null : value.BackupFiles.FirstOrDefault();
            }
        }

        public DBBackupFile SelectedBackupFile
        {
            get { return _selectedBackupFile; }
            set
            {
                Set(() => this.SelectedBackupFile, ref _selectedBackupFile, value);
                var restoreService = VMsContainer.GetVM<RestoreService>();
                DBBackupFile full = value == null ? null : _selectedBackup.FullBackupFor(value);
                restoreService.FullPath = full == null ? null : IBardVisualRemotePath.Wrap(full.RemotePath);
                restoreService.DiffPath = full == null || full == value ? null : IBardVisualRemotePath.Wrap(value.RemotePath);
                restoreService.FullDownloaded = false;
                restoreService.DiffDownloaded = false;
            }
        }

        public override BaseStepVM NextStep
        {
            get { return VMsContainer.GetVM<RestoreService>().FullPath == null ? null : VMsContainer.GetVM<TargetSelectionStepVM>(); }
        }

        /// <summary>Reads the start switches; a backup named there makes the account the source.</summary>
        public void ReadStartSwitches(ICollection<string> args)
        {
            _startComputerSid = ExtractSwitch(ref args, "ssid");
            _startServer = ExtractSwitch(ref args, "ssrv");
            _startDatabase = ExtractSwitch(ref args, "sdb");
            Login = ExtractSwitch(ref args, "ib24user") ?? Login;
            if (!string.IsNullOrEmpty(_startDatabase))
            {
                VMsContainer.GetVM<SourceSelectionStepVM>().UseIBard = true;
            }
        }

        static string ExtractSwitch(ref ICollection<string> args, string name)
        {
            string arg;
            if (!CmdLineHelper.ExtractArg(args, name + "=", out args, out arg))
            {
                return null;
            }
            return arg.Substring(arg.IndexOf('=') + 1);
        }

        public void Connect()
        {
            IGalraRix api = new GalraRixFactory().Create();
            if (!api.LogOnEx(Login, (Password ?? string.Empty).ToCharArray()))
            {
                return;
            }
            VMsContainer.GetVM<RestoreService>().Api = api;
            ShowBackups(api.ListExistingDatabaseBackupDetails());
        }

        /// <summary>Builds the tree, one root per computer, and selects the backup the start switches name.</summary>
        public void ShowBackups(DBBackupDetail[] details)
        {
            Computers.Clear();
            foreach (var computer in details.GroupBy(detail => detail.ComputerSid))
            {
                Computers.Add(new RemoteComputer(computer.First().ComputerName, computer.Key, computer.ToList()));
            }

            var names = StringComparer.OrdinalIgnoreCase;
            RemoteDBBackup preselected = Computers
                .Where(computer => computer.ComputerSid == _startComputerSid)
                .SelectMany(computer => computer.Children).OfType<RemoteServer>()
                .Where(server => names.Equals(server.ServerName, _startServer))
                .SelectMany(server => server.Children).OfType<RemoteDBBackup>()
                .FirstOrDefault(backup => names.Equals(backup.DatabaseName, _startDatabase));
            if (preselected != null)
            {
                ((ITreeViewItemViewModel)preselected).IsSelected = true;
                SelectedBackup = preselected;
            }
        }

        /// <summary>Logs off the API the downloads went through.</summary>
        public void DisconnectApi()
        {
            IGalraRix api = VMsContainer.GetVM<RestoreService>().Api;
            if (api != null)
            {
                api.LogOff();
            }
        }
    }
}
