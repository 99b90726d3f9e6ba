using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages;
using Utils;

namespace CymeVel.SQLServerDatabaseBackup.Remote.Actions
{
    /// <summary>
    /// Removes database backup on server.
    /// </summary>
    internal class RemoveDatabaseBackupRemoteAction : RSyncRemoteAction, IRemoveDatabaseBackupRemoteAction
    {
        /// <summary>
        /// Backup ID as written on server.
        /// </summary>
        public ulong DatabaseBackupId { get; private set; }
        /// <summary>
        /// Instance of <see cref="RemoveDatabaseBackupRemoteAction"/>.
        /// </summary>
        /// <param name="context">
        /// Execution context.
        /// </param>
        /// <param name="backupId">
        /// Backup ID as written on server.
        /// </param>
        public RemoveDatabaseBackupRemoteAction(ILoggedUserContext context, ulong backupId) : base(context)
        {
            // Only the id is kept; the package is built when the request runs.
            DatabaseBackupId = backupId;
        }

        /// <inheritdoc/>
        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            // The request expects no reply package.
            stream.SendPackage(new RemoveDatabaseBackupPackage(DatabaseBackupId));
        }
    }
}
