using IBardSQLServerRestoreTool.Exceptions;
using IBardSQLServerRestoreTool.ViewModel;
using Microsoft.SqlServer.Management.Smo;

namespace IBardSQLServerRestoreTool.Model.Actions
{
    /// <summary>
    /// Connects to the target server and looks for the database the backup is restored as. An
    /// existing one is refused unless the settings step allows overwriting it (it is then restored
    /// over in place); a new one needs its files relocated into the server's folders.
    /// </summary>
    class OverwriteCheckAction : BaseAction
    {
        readonly Server _server;

        public OverwriteCheckAction(Server server)
            : base(Properties.Resources.ConnectingToServerInProgress)
        {
            _server = server;
        }

        public bool NeedRelocation { get; private set; }

        protected override void Execute()
        {
            var settings = VMsContainer.GetVM<SettingsSelectionStepVM>();
            bool exists = _server.Databases.Contains(settings.NewDatabaseName);
            if (exists && !settings.OverwriteDatabaseIfExists)
            {
                throw new DatabaseAlreadyExistsExceptions();
            }
            NeedRelocation = !exists;
        }
    }
}
