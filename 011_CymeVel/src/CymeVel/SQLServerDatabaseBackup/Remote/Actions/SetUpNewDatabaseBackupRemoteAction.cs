using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages;
using Utils;

namespace CymeVel.SQLServerDatabaseBackup.Remote.Actions
{
    /// <summary>
    /// Setups a new database backup task on server.
    /// </summary>
    internal class SetUpNewDatabaseBackupRemoteAction : RSyncRemoteAction, ISetUpDatabaseBackupRemoteAction
    {
        #region Remote action parameters
        /// <summary>
        /// Server name.
        /// </summary>
        public string ServerName { get; private set; }
        /// <summary>
        /// Database name.
        /// </summary>
        public string DatabaseName { get; private set; }
        /// <summary>
        /// User Sid.
        /// </summary>
        public string Sid { get; private set; }
        /// <summary>
        /// Maximum backups amount on server.
        /// </summary>
        public uint MaxBackupsAmountOnServer { get; private set; }
        /// <summary>
        /// Name of backup schedule.
        /// </summary>
        public string ScheduleName { get; private set; }
        #endregion
        #region Output
        /// <summary>
        /// Database backup id as written on server.
        /// </summary>
        public long DatabaseBackupId { get; private set; }
        #endregion
        #region Constructor
        /// <summary>
        /// Instance of <see cref="SetUpNewDatabaseBackupRemoteAction"/>.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="sid">Sid.</param>
        /// <param name="serverName">Server name.</param>
        /// <param name="databaseName">Database name.</param>
        /// <param name="maxBackupsAmount">Maximum backups amount.</param>
        /// <param name="scheduleName">Name of backup schedule</param>
        public SetUpNewDatabaseBackupRemoteAction(ILoggedUserContext context, string sid, string serverName,
            string databaseName, uint maxBackupsAmount, string scheduleName)
            : base(context)
        {
            // The values are only stored; the V2 package built in ProceedRequestInternal carries
            // them, including the schedule name.
            ServerName = serverName;
            DatabaseName = databaseName;
            Sid = sid;
            MaxBackupsAmountOnServer = maxBackupsAmount;
            ScheduleName = scheduleName;
        }
        #endregion 
        #region Implementation
        /// <inheritdoc/>
        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            // The server answers the setup with one number package, which must be read before the
            // stream is used again.
            stream.SendPackage(new SetUpNewDatabaseBackupPackageV2(Sid, ServerName, DatabaseName,
                MaxBackupsAmountOnServer, ScheduleName));

            // get server side backup id
            var dbBackupIdPackage = new NumberValuePackage(stream.ReadPackage());
            // The returned id is read from the package's DataSize field; it stays 0 until the
            // request has run.
            DatabaseBackupId = dbBackupIdPackage.DataSize;
        }
        #endregion
    }
}
