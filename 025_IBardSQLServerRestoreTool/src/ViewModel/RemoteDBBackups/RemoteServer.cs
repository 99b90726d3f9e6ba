/*
 * Tree node for one server under a computer; the constructor eagerly adds a RemoteDBBackup child
 * per backup detail, passing the database name and its files.
 */
using System.Collections.Generic;
using galraRix.Api.Structures;

namespace IBardSQLServerRestoreTool.ViewModel.RemoteDBBackups
{
    class RemoteServer : TreeViewItemViewModel
    {
        string _serverName;
        ICollection<DBBackupDetail> _dbBackups;

        public RemoteServer(TreeViewItemViewModel parent, string serverName, ICollection<DBBackupDetail> dbBackups)
            :base(parent, false)
        {
            _serverName = serverName;
            _dbBackups = dbBackups;



            // There is no merging here: two details for one database give two nodes.
            foreach (DBBackupDetail backup in _dbBackups)
            {
                this.Children.Add(new RemoteDBBackup(this, backup.Database, backup.BackupFiles));
            }
        }

        public string ServerName
        {
            get { return _serverName; }
        }
    }
}
