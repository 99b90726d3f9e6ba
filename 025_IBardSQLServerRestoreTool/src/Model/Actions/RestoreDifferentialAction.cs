using IBardSQLServerRestoreTool.ViewModel;
using Microsoft.SqlServer.Management.Smo;

namespace IBardSQLServerRestoreTool.Model.Actions
{
    /// <summary>
    /// Restores the differential backup on top of the full one left restoring, and brings the
    /// database online (RECOVERY).
    /// </summary>
    class RestoreDifferentialAction : BaseAction
    {
        readonly Server _server;

        public RestoreDifferentialAction(Server server)
            : base(Properties.Resources.DiffRestoreInProgress)
        {
            _server = server;
        }

        protected override void Execute()
        {
            var restore = new Restore
            {
                Action = RestoreActionType.Database,
                Database = VMsContainer.GetVM<SettingsSelectionStepVM>().NewDatabaseName,
                NoRecovery = false
            };
            restore.Devices.AddDevice(VMsContainer.GetVM<SourceSelectionStepVM>().DiffBackup, DeviceType.File);
            restore.PercentComplete += (sender, e) => Progress = e.Percent;
            restore.SqlRestore(_server);
        }
    }
}
