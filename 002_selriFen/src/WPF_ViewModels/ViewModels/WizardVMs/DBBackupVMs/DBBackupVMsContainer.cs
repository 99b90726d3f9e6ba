/*
 * Creates the connection, database and schedule steps of the database backup wizard. It links them
 * through one shared DBBackupViewModelsBridge and hands them out as a list in page order.
 */
using System.Collections.Generic;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.DBBackupVMs
{
    public class DBBackupVMsContainer
    {
        private DBBackupConnectionVM _cvm;
        private DBBackupDatabasesVM _dvm;
        private DBBackupScheduleVM _svm;

        public DBBackupConnectionVM ConnectionVM
        {
            get { return _cvm; }
            private set { _cvm = value; }
        }

        public DBBackupDatabasesVM DatabasesVm
        {
            get { return _dvm; }
            private set { _dvm = value; }
        }
        
        public DBBackupScheduleVM ScheduleVm
        {
            get { return _svm; }
            private set { _svm = value; }
        }

        public DBBackupVMsContainer()
        {
            CreateBrandNewViewModels();
        }

        /// <summary>
        /// The bridge is built after the three steps because its constructor takes them, and the
        /// same instance is then set on each step. Calling this again replaces all three steps and
        /// the bridge with new ones.
        /// </summary>
        public void CreateBrandNewViewModels()
        {
            ConnectionVM = new DBBackupConnectionVM();
            DatabasesVm = new DBBackupDatabasesVM();
            ScheduleVm = new DBBackupScheduleVM();
            var bridge = new DBBackupViewModelsBridge(ConnectionVM, DatabasesVm, ScheduleVm);
            ConnectionVM.VMBridge = bridge;
            DatabasesVm.VMBridge = bridge;
            ScheduleVm.VMBridge = bridge;
        }

        /// <summary>
        /// Returns a new list on each call, in the order connection, databases, schedule;
        /// DBBackupWizardVM uses that order for its pages.
        /// </summary>
        public List<BaseViewModel> AsList()
        {
            return new List<BaseViewModel>() { ConnectionVM, DatabasesVm, ScheduleVm };
        }
    }
}
