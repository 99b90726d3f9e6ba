using System.Data;
using System.IO;
using IBardSQLServerRestoreTool.ViewModel;
using Microsoft.SqlServer.Management.Smo;

namespace IBardSQLServerRestoreTool.Model.Actions
{
    /// <summary>
    /// Restores the full backup as the database the settings step names. When a differential
    /// backup follows, the database is left restoring (NORECOVERY) for it. A new database gets its
    /// files moved (WITH MOVE) into the server's data and log folders under its own name, so that
    /// it does not collide with the database the backup was made of.
    /// </summary>
    class RestoreFullAction : BaseAction
    {
        readonly Server _server;
        readonly bool _restoreDiff;
        readonly OverwriteCheckAction _overwriteCheck;

        public RestoreFullAction(Server server, bool restoreDiff, OverwriteCheckAction overwriteCheck)
            : base(Properties.Resources.FullRestoreInProgress)
        {
            _server = server;
            _restoreDiff = restoreDiff;
            _overwriteCheck = overwriteCheck;
        }

        protected override void Execute()
        {
            var settings = VMsContainer.GetVM<SettingsSelectionStepVM>();
            var restore = new Restore
            {
                Action = RestoreActionType.Database,
                Database = settings.NewDatabaseName,
                NoRecovery = _restoreDiff,
                ReplaceDatabase = settings.OverwriteDatabaseIfExists
            };
            restore.Devices.AddDevice(VMsContainer.GetVM<SourceSelectionStepVM>().FullBackup, DeviceType.File);
            if (_overwriteCheck.NeedRelocation)
            {
                Relocate(restore, settings.NewDatabaseName);
            }
            restore.PercentComplete += (sender, e) => Progress = e.Percent;
            restore.SqlRestore(_server);
        }

        /// <summary>
        /// The first file keeps the database's name ("Name.mdf"), the others add their logical
        /// name ("Name_Name_log.ldf").
        /// </summary>
        void Relocate(Restore restore, string databaseName)
        {
            int index = 0;
            foreach (DataRow file in restore.ReadFileList(_server).Rows)
            {
                string logicalName = (string)file[(int)RestoreFileColumns.LogicalName];
                string extension = Path.GetExtension((string)file[(int)RestoreFileColumns.PhysicalName]);
                string folder = (string)file[(int)RestoreFileColumns.Type] == "L" ? _server.DefaultLog : _server.DefaultFile;
                string fileName = index++ == 0 ? databaseName + extension : databaseName + "_" + logicalName + extension;
                restore.RelocateFiles.Add(new RelocateFile(logicalName, Path.Combine(folder, fileName)));
            }
        }
    }
}
