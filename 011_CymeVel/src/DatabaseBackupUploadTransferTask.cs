/*
 * Uploads one local database backup file as a transfer task and deletes the local copy once the
 * upload ends well. A new upload goes through the database-backup action factory, carrying the
 * backup id, comment and type. An overwrite goes through the general remote actions factory
 * instead. When the task leaves the queue, this class decides whether it failed, logs transfers
 * that were skipped, and removes the task from its transfer group.
 */
using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths;
using JalraNia.RemoteCommunication.Actions.Upload;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using LorvaRex;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using RalvoRix;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using LorvaRex.TransferTasks;
using System.IO;
using CymeVel.DatabaseCommon;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.TaskScheduler;
using CymeVel.SQLServerDatabaseBackup;
using CymeVel.SQLServerDatabaseBackup.Remote;
using CymeVel.SQLServerDatabaseBackup.CrashRecovery.Infos;
using Utils;

sealed class DatabaseBackupUploadTransferTask : BaseUploadTransferTask, IDatabaseBackupUploadTransferTask
{
	readonly IDBBackupRemoteActionsFactory dbBackupRemoteActionsFactory;
	readonly IActionsAbstractFactory remoteActionsAbstractFactory;
	readonly SQLServerBackupFeature feature;
	readonly string backupComment;
	readonly DBBackupType dBBackupType;
	readonly long backupInfoID;
	readonly DateTime backupDate;

	public DatabaseBackupUploadTransferTask(IFSInfo parentFSRootInfo, CymeVelVisualRemotePath remotePath, TransferAction action, IUploadOverwriteDecisionProvider overwriteHandler, InternetConnectionChronServant internetConnectionMonitoringServant, IUserQueriesFacade userQueriesFacade, ISynchronizationDatabase database, IGuiDispatcher guiDispatcher, ISynchronizationDatabaseHandlesManager databaseHandlesManager, ITransferToken transferToken, RemoteFileDescription remoteFileDescription, IDBBackupRemoteActionsFactory dbBackupRemoteActionsFactory, IActionsAbstractFactory remoteActionsAbstractFactory, SQLServerBackupFeature feature, string localPath, long backupInfoID, string backupComment, DBBackupType dBBackupType, ITransferGroup transferGroup, IUploadTasksStatistics uploadTasksStatistics, ILoggedUserContext context)
		: base(parentFSRootInfo, remotePath, localPath, action, overwriteHandler, internetConnectionMonitoringServant, userQueriesFacade, database, guiDispatcher, databaseHandlesManager, transferToken, 0, remoteFileDescription, false, transferGroup, uploadTasksStatistics, context)
	{
		if (dbBackupRemoteActionsFactory == null)
			throw new ArgumentNullException(StringsResource.ctorParameterCannotBeNull("remoteFSActionsFactory"));
		if (remoteActionsAbstractFactory == null)
			throw new ArgumentNullException(StringsResource.ctorParameterCannotBeNull("remoteActionsAbstractFactory"));
		this.dbBackupRemoteActionsFactory = dbBackupRemoteActionsFactory;
		this.remoteActionsAbstractFactory = remoteActionsAbstractFactory;
		// feature is not checked here; CreateNewRecoveryInfo is where a null feature throws.
		this.feature = feature;
		this.backupInfoID = backupInfoID;
		this.backupComment = backupComment;
		this.dBBackupType = dBBackupType;
		// BackupDate is the time this task object was created, not when the backup was taken or
		// uploaded.
		this.backupDate = DateTime.Now;
	}

	public long BackupInfoIDOnServer
	{
		get
		{
			return backupInfoID;
		}
	}

	public string BackupComment
	{
		get
		{
			return backupComment;
		}
	}

	public DBBackupType BackupType
	{
		get
		{ return dBBackupType; }
	}

	public DateTime BackupDate
	{
		get
		{ return backupDate; }
	}

	protected override IUploadRemoteAction CreateAddNewElementUploadAction(long parentId, IFSInfo fSInfo, bool hidden)
	{
		// This task only makes visible elements, so a hidden upload is refused.
		if (hidden)
			throw new InvalidOperationException(StringsResource.dbBackupUploadTTIsNotHiderable);
		FileSystemInfo fileSystemInfo = new FileInfo(LocalPath.FullPath);
		LastModificationTime = File.GetLastWriteTime(fileSystemInfo.FullName);
		// File.Open with only a mode opens for reading and writing with no sharing, so the backup
		// file stays locked while the stream is open. The stream is not closed here; it goes to
		// the action.
		FileStream fileStream = File.Open(fileSystemInfo.FullName, FileMode.Open);
		// New elements are always sent with the Archive attribute, while overwrites use the file's
		// actual attributes.
		return dbBackupRemoteActionsFactory.CreateAddDatabaseBackupAction(parentId, RemotePath.GetFileName(), Size, fileSystemInfo.LastWriteTime, (byte)FileAttributes.Archive.FileAttributesToSbyte(), fileSystemInfo.FullName.GetMimeType(), fileStream, RemoteFileDescription, backupInfoID, backupComment, dBBackupType);
	}

	protected override IUploadRemoteAction CreateOverwriteUploadAction(IFileSystemElement element, IFSInfo fSInfo, bool hidden)
	{
		FileSystemInfo fileSystemInfo = new FileInfo(LocalPath.FullPath);
		FileStream fileStream = File.Open(fileSystemInfo.FullName, FileMode.Open);
		LastModificationTime = File.GetLastWriteTime(fileSystemInfo.FullName);
		// An overwrite needs the existing element's DatabaseId, and .Value throws if it has none.
		return remoteActionsAbstractFactory.CreateOverwriteFileRemoteAction(element.DatabaseId.Value, fileSystemInfo.LastWriteTime, (byte)fileSystemInfo.Attributes.FileAttributesToSbyte(), hidden, fileSystemInfo.FullName.GetMimeType(), fileStream, RemoteFileDescription);
	}

	public override ICrashRecoveryInfo CreateNewRecoveryInfo()
	{
		DBBackupOptions options = null;

		SQLServerBackupFeature backupFeature = feature;
		if (backupFeature == null)
			throw new ArgumentNullException(StringsResource.ctorParameterCannotBeNull("backupFeature"));
		// The recovery info gets no backup options, only this task, the feature and the transfer
		// group id.
		return new DatabaseBackupUploadTransferTaskRecoveryInfo(this, options, backupFeature, TransferGroup.TransferGroupId);
	}

	public override void OnRemovedFromQueue(bool failed)
	{
		// The engine says true for any task that leaves the queue completed or failed: a finished upload is not failed.
		if (Status == TransferStatus.Finished)
			failed = false;
		// A file-lock error counts as a failure even when the engine reports success, so the local
		// file is kept.
		if (!failed && LastException is FileLockedException)
			failed = true;
		// Only a successful task reaches the base handler and has its local backup deleted. An
		// IOException while deleting is ignored and leaves the file in place.
		if (!failed)
		{
			base.OnRemovedFromQueue(failed);
			try
			{
				File.Delete(LocalPath.FullPath);
			}
			catch (IOException)
			{ }
		}
		// A task that neither finished nor waits for the user is logged as omitted, and in every
		// case the task is then removed from its group.
		if (Status != TransferStatus.Finished && Status != TransferStatus.WaitingForUserResponse)
			TransferGroup.Log.Log(LogEventType.Information, LocalPath, TransferEventIds.TransferOmitted);
		TransferGroup.DeleteTransferTask(Id);
	}

	protected override bool UserOverwriteDecision()
	{
		// The overwrite decision is always yes for this task.
		return true;
	}
}
