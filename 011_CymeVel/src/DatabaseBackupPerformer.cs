/*
 * Makes a SQL Server backup of one database with SMO into a per-task temporary folder, optionally
 * zips it, and returns the file's path and the backup type. DoBackup connects either with stored
 * SQL credentials or through ServerFactory. It then picks full or differential with
 * CalculateBackupType, runs the backup and, if asked, calls CompressBackupFile. Failures inside
 * the run are turned into a few exception types for callers, matched partly by the server's
 * message text.
 */
using System;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using System.Data.SqlClient;
using JalraNia.HighLevelLogic.GUI;
using System.IO;
using JalraNia.Configuration;
using Utils;
using CymeVel.SQLServerDatabaseBackup;
using CymeVel.SQLServerDatabaseBackup.Exceptions;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using JalraNia.TaskScheduler;
using CymeVel.SQLServerDatabaseBackup.DatabaseBackup;
// The names this set gives the exceptions that the namespaced set calls MissingFullBackupException and OutOfTempSpaceException.
using BackupConnectionException = CymeVel.SQLServerDatabaseBackup.Exceptions.MissingFullBackupException;
using BackupRestrictionException = CymeVel.SQLServerDatabaseBackup.Exceptions.OutOfTempSpaceException;

sealed class DatabaseBackupPerformer : IDatabaseBackupPerformer
{
	readonly IGuiDispatcher guiDispatcher;
	readonly ProfileConfiguration profileConfiguration;
	readonly ICredentialsStore credentialsStore;

	public DatabaseBackupPerformer(IGuiDispatcher guiDispatcher, ProfileConfiguration profileConfiguration, ICredentialsStore credentialsStore)
	{
		this.guiDispatcher = guiDispatcher;
		this.profileConfiguration = profileConfiguration;
		this.credentialsStore = credentialsStore;
	}

	#region IDatabaseBackupPerformer Members

	public BackupInformationData DoBackup(IDatabaseBackupTask request, BackupFileNameFilter fileNameFilter, DateTime pickupTime, DBBackupOptions options)
	{
		if (request == null)
			throw new ArgumentNullException(StringsResource.ctorParameterCannotBeNull("request"));
		if (fileNameFilter == null)
			throw new ArgumentNullException(StringsResource.ctorParameterCannotBeNull("fileNameFilter"));
		try
		{
			string tempPath;
			tempPath = Path.Combine(profileConfiguration.TemporaryPath, request.TemporaryLocalPath);
			if (!Directory.Exists(tempPath))
				Directory.CreateDirectory(tempPath);
			DirectoryInfo tempdirinfo = new DirectoryInfo(tempPath);

			Server server = null;
			if (request.AuthenticationType == AuthenticationType.SQLServerAuthentication)
			{
				// SQL Server authentication needs CredentialsId to have a value. A null id, or a
				// lookup that gives no OrdinaryCredentials, throws here or on the next line, and
				// the outer catch wraps it as DatabaseBackupFailedException.
				OrdinaryCredentials credentials = (OrdinaryCredentials)credentialsStore.TryFindCredentials((int)request.CredentialsId.Value);
				server = ServerFactory.CreateServerWithLogin(request.Server, credentials.User, credentials.Password);
			}
			else
			{
				server = ServerFactory.CreateServerForTask(request);
			}
			if (server == null)
				throw new ServerConectionFailedException(request.Server);

			// Both SMO timeouts are in seconds, so 14400 gives four hours for connecting and four
			// hours for each statement.
			server.ConnectionContext.ConnectTimeout = 14400;
			server.ConnectionContext.StatementTimeout = 14400;

			BackupInformationData backupInfo = new BackupInformationData();
			backupInfo.BackupComment = "";
			// The device file and BackupSetName both come from GetFileName(pickupTime), so one
			// pickup time gives one name to both.
			backupInfo.PathToFile = Path.Combine(tempPath, fileNameFilter.GetFileName(pickupTime));

			Database database = null;
			try
			{
				// A ConnectionFailureException raised while looking up the database is rethrown as
				// ServerConectionFailedException, which then still passes through the outer catch
				// like every exception in this try.
				if (!server.Databases.Contains(request.DatabaseName))
					throw new DatabaseNotFoundException(request.Server, request.DatabaseName);
				database = server.Databases[request.DatabaseName];
			}
			catch (Microsoft.SqlServer.Management.Common.ConnectionFailureException ex)
			{
				throw new ServerConectionFailedException(request.Server, ex);
			}
			Backup backup = new Backup();
			backup.Action = BackupActionType.Database;
			backup.Database = database.Name;
			backup.BackupSetDescription = backupInfo.BackupComment;
			backup.BackupSetName = fileNameFilter.GetFileName(pickupTime);
			BackupDeviceItem device = new BackupDeviceItem(backupInfo.PathToFile, DeviceType.File);
			backup.Devices.Add(device);

			backupInfo.Type = CalculateBackupType(request, options);
			// SMO's Incremental flag makes a differential backup, which depends on an earlier full
			// backup of the same database.
			backup.Incremental = backupInfo.Type == DBBackupType.Incremental;
			backup.LogTruncation = BackupTruncateLogType.Truncate;
			backup.CopyOnly = false;

			backupInfo.BackupStartDate = DateTime.Now;
			backup.SqlBackup(server);
			// SqlBackup returning is not enough by itself; the file must also exist at PathToFile.
			if (!File.Exists(backupInfo.PathToFile))
				throw new SQLServerBackupException("sql server did not make a backup");

			if (request.Compression)
			{
				// The zip is written next to the .bak, then the .bak is deleted and PathToFile
				// moves to the archive, so the caller gets back only one file.
				string newPath = CompressBackupFile(backupInfo.PathToFile, fileNameFilter, backupInfo, pickupTime);
				File.Delete(backupInfo.PathToFile);
				backupInfo.PathToFile = newPath;
			}
			// Runs only on success, telling the interactive GUI that DatabaseBackupFailedException
			// was not raised this time.
			guiDispatcher.GetGui(GuiProviderContext.InteractiveGui).PostExceptionNotRaised(typeof(DatabaseBackupFailedException));
			return backupInfo;
		}
		catch (Exception e)
		{
			// Server messages two levels deep are matched by text: a differential backup without a
			// full one (SQL Server's error 3035) means a full backup is needed.
			if (e.InnerException != null && e.InnerException.InnerException != null && e.InnerException.InnerException.Message.Contains("Perform a full database backup by reissuing BACKUP DATABASE, omitting the WITH DIFFERENTIAL option"))
			    throw new BackupConnectionException(e.InnerException);

			// An I/O error with code 112 (disk full) means the temporary folder has no room.
			if (e.InnerException != null && e.InnerException.InnerException != null && e.InnerException.InnerException.Message.Contains("A nonrecoverable I/O error occurred on file")
			    && e.InnerException.InnerException.Message.Contains("112"))
			    throw new BackupRestrictionException(e.InnerException);

			// Everything not matched above, including the DatabaseNotFoundException and
			// ServerConectionFailedException thrown earlier in the try, leaves as
			// DatabaseBackupFailedException with the original as its inner exception.
			throw new DatabaseBackupFailedException(e.Message, e);
		}
	}

	/// <summary>
	/// ForceFullBackup overrides the options. With FullWithChecking, a full backup is due once the
	/// number of differentials since the last full reaches the maximum: 4 of 5 gives Incremental,
	/// while 5 of 5 gives Full. Any other option value throws ArgumentException, which DoBackup
	/// wraps.
	/// </summary>
	DBBackupType CalculateBackupType(IDatabaseBackupTask request, DBBackupOptions options)
	{
		if (request.ForceFullBackup)
			return DBBackupType.Full;
		switch (options.Type)
		{
			case DBBackupOptions.DBBackupType.FullWithChecking:
				if (request.IncrementalBackupsAmountSinceLastFull >= request.MaxIncrementalBackupsAmount)
					return DBBackupType.Full;
				return DBBackupType.Incremental;
			case DBBackupOptions.DBBackupType.Incremental:
				return DBBackupType.Incremental;
			case DBBackupOptions.DBBackupType.FullOnly:
				return DBBackupType.Full;
			default:
				throw new ArgumentException("DBBackupOptions.Type set to an invalid value");
		}
	}

	/// <summary>
	/// Zips the file currently at backupInfo.PathToFile into an archive named by
	/// GetArchiveFileName(pickupTime) in the same folder, so it must run before DoBackup changes
	/// that path. The entry name comes from GetCachedBackupFileArchivePath for this backup type.
	/// </summary>
	string CompressBackupFile(string backupFilePath, BackupFileNameFilter fileNameFilter, BackupInformationData backupInfo, DateTime pickupTime)
	{
		string newPath = Path.Combine(Path.GetDirectoryName(backupFilePath), fileNameFilter.GetArchiveFileName(pickupTime));
		FileUtils.CompressSingleZip(newPath, backupInfo.PathToFile, fileNameFilter.GetCachedBackupFileArchivePath(pickupTime, backupInfo.Type, false));
		return newPath;
	}

	#endregion
}
