using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages;
using Utils;

namespace CymeVel.SQLServerDatabaseBackup.Remote.Actions
{
    /// <summary>
    /// Updates database backup properties on server.
    /// </summary>
    internal class UpdateDatabaseBackupRemoteAction : RSyncRemoteAction, IUpdateDatabaseBackupRemoteAction
    {
        /// <summary>
        /// Backup ID as written on server.
        /// </summary>
        public ulong DatabaseBackupId { get; private set; }
        /// <summary>
        /// New maximum backup limit (recomended value to set is 3)
        /// </summary>
        public uint MaxBackupLimit { get; private set; } 
        /// <summary>
        /// Instance of <see cref="UpdateDatabaseBackupRemoteAction"/>.
        /// </summary>
        /// <param name="context">
        /// Execution context.
        /// </param>
        /// <param name="backupId">
        /// Backup ID as written on server.
        /// </param>
        /// <param name="maxBackupLimit">
        /// New maximum backup limit (recomended value to set is 3)
        /// </param>
        public UpdateDatabaseBackupRemoteAction(ILoggedUserContext context, ulong backupId, uint maxBackupLimit) : base(context)
        {
            // The limit is sent as given, including zero; nothing here enforces the value of 3
            // from the comment above.
            DatabaseBackupId = backupId;
            MaxBackupLimit = maxBackupLimit;
        }

        /// <inheritdoc/>
        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            // The request expects no reply package.
            stream.SendPackage(new UpdateDatabaseBackupPackage(DatabaseBackupId, MaxBackupLimit));
        }
    }
}
