/*
 * Builds the root of a backup tree for one computer: the constructor groups the flat list of
 * backup details by server and adds one RemoteServer child per group, which adds a node per
 * backup. All children are built up front, not on expand.
 */
using System.Collections.Generic;
using galraRix.Api.Structures;

namespace IBardSQLServerRestoreTool.ViewModel.RemoteDBBackups
{
    public class RemoteComputer : TreeViewItemViewModel
    {
        string _computerName;
        string _computerSid;
        ICollection<DBBackupDetail> _serverBackups;

        public RemoteComputer(string computerName, string computerSid, ICollection<DBBackupDetail> serverBackups)
            : base(null, false)
        {
            _computerName = computerName;
            _computerSid = computerSid;
            _serverBackups = serverBackups;


            // Groups by exact Server string; for details on servers A, B, A this yields two keys,
            // with A holding two details in input order.
            Dictionary<string, ICollection<DBBackupDetail>> backupsPerServer = new Dictionary<string, ICollection<DBBackupDetail>>();
            foreach (DBBackupDetail detail in _serverBackups)
            {
                if (!backupsPerServer.ContainsKey(detail.Server))
                {
                    backupsPerServer.Add(detail.Server, new List<DBBackupDetail>());
                }
                backupsPerServer[detail.Server].Add(detail);
            }

            foreach (string server in backupsPerServer.Keys)
            {
                this.Children.Add(new RemoteServer(this, server, backupsPerServer[server]));
            }
        }


        public string ComputerName
        {
            get { return _computerName; }
        }

        public string ComputerSid
        {
            get { return _computerSid; }
        }
    }
}
