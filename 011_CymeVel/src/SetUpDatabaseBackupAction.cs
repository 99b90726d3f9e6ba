using LorvaRex.RSync.RemoteActions;
using JalraNia.RemoteCommunication.Actions;
using RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using CymeVel.SQLServerDatabaseBackup.Remote.Actions;
using Utils;

/// <summary>
/// Registers a new database backup on the server and reads back the id it assigns.
/// </summary>
sealed class SetUpDatabaseBackupAction : RSyncRemoteAction, ISetUpDatabaseBackupRemoteAction
{
	string comment;
	string backupFolder;

	public string ServerName { get; private set; }
	public string DatabaseName { get; private set; }

	public string GetComment()
	{
		return comment;
	}

	void SetComment(string value)
	{
		comment = value;
	}

	public uint MaxBackupsAmountOnServer { get; private set; }

	public string GetBackupFolder()
	{
		return backupFolder;
	}

	void SetBackupFolder(string value)
	{
		backupFolder = value;
	}

	public long DatabaseBackupId { get; private set; }

	/// <summary>
	/// Takes the set-up package's values in its order (sid, server, database, limit, schedule name), as
	/// the factory passes them (IDBBackupRemoteActionsFactory.CreateSetUpDatabaseBackup); the first-commit
	/// fields named comment and backup folder are the ones the package sends as sid and schedule name.
	/// </summary>
	public SetUpDatabaseBackupAction(ILoggedUserContext context, string sid, string serverName, string databaseName, uint maxBackupsAmountOnServer, string scheduleName)
		: base(context)
	{
		SetComment(sid);
		ServerName = serverName;
		DatabaseName = databaseName;
		MaxBackupsAmountOnServer = maxBackupsAmountOnServer;
		SetBackupFolder(scheduleName);
	}

	protected override void ProceedRequestInternal(RSyncLib.PackageOrientedStream stream)
	{
		// The comment and backup folder are sent as stored; nothing in the shown code sets them,
		// so they go out unset unless set elsewhere.
		stream.SendPackage(new RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages.SetUpNewDatabaseBackupPackageV2(GetComment(), ServerName, DatabaseName, MaxBackupsAmountOnServer, GetBackupFolder()));
		// The server answers with a number package; its DataSize field carries the new backup
		// record id.
		RSyncLib.DataPackages.NumberValuePackage numberValuePackage = new RSyncLib.DataPackages.NumberValuePackage(stream.ReadPackage());
		// DatabaseBackupId holds a value only after this request has run.
		DatabaseBackupId = numberValuePackage.DataSize;
	}
}
