/*
 * Builds the remote actions for database backups, and each action shares the logged-in user
 * context given at construction. The add action also gets the package compression setting and a
 * stream decorator provider picked from the file's encryption setting. The set-up, remove, update
 * and schedule actions only pass their arguments along.
 */
using System;
using System.IO;
using Utils;
using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Upload;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using CymeVel.SQLServerDatabaseBackup.Remote;
using CymeVel.SQLServerDatabaseBackup.Remote.Actions;

sealed class DBBackupRemoteActionsFactory : IDBBackupRemoteActionsFactory
{
	IPackageCompressionFeature compressionFeature;
	IStreamDecoratorProviderFactory streamDecoratorProviderFactory;
	ILoggedUserContext context;

	public DBBackupRemoteActionsFactory(ILoggedUserContext context, IStreamDecoratorProviderFactory streamDecoratorProviderFactory, IPackageCompressionFeature compressionFeature)
	{
		this.streamDecoratorProviderFactory = streamDecoratorProviderFactory;
		this.compressionFeature = compressionFeature;
		this.context = context;
	}

	public IAddRemoteAction CreateAddDatabaseBackupAction(long parentId, string name, long fileSize, DateTime lastModificationTime, byte attributes, string mimeType, FileStream fileStream, RemoteFileDescription remoteFileDescription, long databaseBackupId, string comment, DBBackupType dBBackupType)
	{
		// Writes the compression flag into the caller's description before the action is built, so
		// the action and any later reader of that same description see one setting.
		remoteFileDescription.CompressPackages = compressionFeature.EnsureAvaliability(true);
		// The decorator provider is chosen from remoteFileDescription.Encryption, and fileStream
		// is handed to the action as it is.
		return new AddDatabaseBackupFileAction(context, parentId, name, lastModificationTime, attributes, mimeType, fileStream, remoteFileDescription, streamDecoratorProviderFactory.GetProvider(remoteFileDescription.Encryption), databaseBackupId, comment, dBBackupType);
	}

	public ISetUpDatabaseBackupRemoteAction CreateSetUpDatabaseBackup(string serverName, string databaseName, string backupProfileName, uint maxBackupAmountOnServer, string dbBackupTag)
	{
		return new SetUpDatabaseBackupAction(context, serverName, databaseName, backupProfileName, maxBackupAmountOnServer, dbBackupTag);
	}

	public IRemoveDatabaseBackupRemoteAction CreateRemoveDatabaseBackup(ulong backupId)
	{
		return new RemoveDatabaseBackupAction(context, backupId);
	}

	public IUpdateDatabaseBackupRemoteAction CreateUpdateDatabaseBackup(ulong databaseBackupId, uint maxBackupLimit)
	{
		return new UpdateDatabaseBackupAction(context, databaseBackupId, maxBackupLimit);
	}

	public IRemoteAction CreateUpdateDbBackupScheduleAction(ulong databaseId, string scheduleSerializationString)
	{
		// The ulong id is cast to long in an unchecked context, so an id of 2^63 or more turns
		// negative; for example, 2^63 becomes long.MinValue.
		return new LorvaRex.RSync.RemoteActions.Synchronization.UpdateDbBackupScheduleAction(context, (long)databaseId, scheduleSerializationString);
	}
}
