using CymeVel.SQLServerDatabaseBackup.Remote.Actions;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages;

sealed class RemoveDatabaseBackupAction: RSyncRemoteAction, IRemoveDatabaseBackupRemoteAction
{
    private ulong _databaseBackupId;

    public ulong DatabaseBackupId
    {
        get
        {
            return _databaseBackupId;
        }
        private set
        {
            _databaseBackupId = value;
        }
    }

    public RemoveDatabaseBackupAction(Utils.ILoggedUserContext context, ulong databaseBackupId)
        : base(context)
    {
        DatabaseBackupId = databaseBackupId;
    }

    /// <summary>
    /// Only the backup id is sent; the package carries nothing else from this action.
    /// </summary>
    protected override void ProceedRequestInternal(PackageOrientedStream stream)
    {
        stream.SendPackage(new RemoveDatabaseBackupPackage(DatabaseBackupId));
    }
}
