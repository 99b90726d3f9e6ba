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
	/// The comment carries the user's sid and the backup folder the schedule's name, in the order
	/// the set-up package sends them.
	/// </summary>
	public SetUpDatabaseBackupAction(ILoggedUserContext context, string comment, string serverName, string databaseName, uint maxBackupsAmountOnServer, string backupFolder)
		: base(context)
	{
		SetComment(comment);
		ServerName = serverName;
		DatabaseName = databaseName;
		MaxBackupsAmountOnServer = maxBackupsAmountOnServer;
		SetBackupFolder(backupFolder);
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
