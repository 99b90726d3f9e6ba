/*
 * Sends an update for an existing database backup. The backup id and the maximum backup limit are
 * stored at construction and written as one package. Unlike the set-up action, it reads no reply
 * package.
 */
using CymeVel.SQLServerDatabaseBackup.Remote.Actions;
using JalraNia.RemoteCommunication.Actions;
using LorvaRex.RSync.RemoteActions;
using Utils;

sealed class UpdateDatabaseBackupAction : RSyncRemoteAction, IUpdateDatabaseBackupRemoteAction
{
	public ulong DatabaseBackupId { get; private set; }

	public uint MaxBackupLimit { get; private set; }

	public UpdateDatabaseBackupAction(ILoggedUserContext context, ulong databaseBackupId, uint maxBackupLimit)
		: base(context)
	{
		DatabaseBackupId = databaseBackupId;
		MaxBackupLimit = maxBackupLimit;
	}

	protected override void ProceedRequestInternal(RSyncLib.PackageOrientedStream stream)
	{
		ulong localBackupID = DatabaseBackupId;
		stream.SendPackage(new RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages.UpdateDatabaseBackupPackage(localBackupID, MaxBackupLimit));
	}
}
