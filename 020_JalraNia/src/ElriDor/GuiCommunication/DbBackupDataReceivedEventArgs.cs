/*
 * Event arguments that carry a DBBackupData object to handlers; the constructor stores it through
 * a private setter, and the read-only BackupData property returns it unchanged.
 */
namespace ElriDor.GuiCommunication
{
    using System;
    
    using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;

    public class DbBackupDataReceivedEventArgs : EventArgs
    {
        public DbBackupDataReceivedEventArgs(DBBackupData backupData)
        {
            SetBackupData(backupData);
        }

        private DBBackupData backupData;
        
        public DBBackupData BackupData
        {
            get
            {
                return this.backupData;
            }
        }

        private void SetBackupData(DBBackupData data)
        {
            this.backupData = data;
        }
    }
}
