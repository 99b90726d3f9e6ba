using System;
using System.Collections.Generic;
using System.Linq;
using Utils;
using JalraNia;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.TaskScheduler;
using Utils.Chronic;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using CymeVel.SQLServerDatabaseBackup.DatabaseBackup;
using JalraNia.HighLevelLogic.GUI;
using CymeVel.SQLServerDatabaseBackup.Remote;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.RemoteCommunication;
using System.IO;
using LorvaRex.Utils;
using RalvoRix.Paths;
using System.Management;
// This set's name of the exception the performer throws when no full backup exists for a differential one.
using BackupConnectionException = CymeVel.SQLServerDatabaseBackup.Exceptions.MissingFullBackupException;


namespace CymeVel.SQLServerDatabaseBackup {
	public class DatabaseBackupChronServant : ChronServant {
		#if DEBUG
		public DatabaseBackupChronServant(IDatabaseBackupConfiguration localDatabase, ITransferTasksManager tasksManger, IDatabaseBackupTransferTasksFactory transferTasksFactory, IGuiDispatcher guiProvider, TimeSpan intervalBetweenBackupRetries, IDatabaseBackupPerformer backupPerformer, SQLServerBackupFeature sqlBackupFeature, IUploadTasksStatistics statistics, ISourceAccessManager sourceManager) : base(DateTime.UtcNow, intervalBetweenBackupRetries, ChronType.ShortTerm, ServantRestDelayStrategy.FixedDelay, "DatabaseBackupChronServant") {
		#else
		public DatabaseBackupChronServant(IDatabaseBackupConfiguration localDatabase, ITransferTasksManager tasksManger, IDatabaseBackupTransferTasksFactory transferTasksFactory, IGuiDispatcher guiProvider, TimeSpan intervalBetweenBackupRetries, IDatabaseBackupPerformer backupPerformer, SQLServerBackupFeature sqlBackupFeature, IUploadTasksStatistics statistics, ISourceAccessManager sourceManager) : base(DateTime.UtcNow, intervalBetweenBackupRetries, ChronType.ShortTerm, ServantRestDelayStrategy.FixedDelay, "") {
		#endif
			if (localDatabase == null) {
				throw new ArgumentNullException("localDatabase");
			}

			if (tasksManger == null) {
				throw new ArgumentNullException("tasksManger");
			}

			if (transferTasksFactory == null) {
				throw new ArgumentNullException("remoteDatabase");
			}

			if (guiProvider == null) {
				throw new ArgumentNullException("guiProvider");
			}

			if (backupPerformer == null) {
				throw new ArgumentNullException("backupPerformer");
			}

			LocalDatabase = localDatabase;
			TasksManager = tasksManger;
			TransfersFactory = transferTasksFactory;
			GuiProvider = guiProvider;
			BackupPerformer = backupPerformer;
			ScheduledTransfers = new List<IDatabaseBackupUploadTransferTask>();
			AlwaysPerformScheduledBackups = false;

			_SQLBackupFeature = sqlBackupFeature;
			_uploadTasksStatistics = statistics;
			_sourceManager = sourceManager;
		}

		private delegate void TransferGroupCallback(ITransferGroup transferGroup);

		#region Fields

		private readonly object _syncInfoRoot = new object();
		#endregion

		private readonly IUploadTasksStatistics _uploadTasksStatistics;
		private readonly ISourceAccessManager _sourceManager;
		private IDatabaseBackupConfiguration LocalDatabase {
			get; set;
		}

		private ITransferTasksManager TasksManager {
			get; set;
		}

		private IDatabaseBackupTransferTasksFactory TransfersFactory
		{
			get;
			set;
		}

		private IGuiDispatcher GuiProvider {
			get;
			set;
		}

		private IDatabaseBackupPerformer BackupPerformer {
			get;
			set;
		}

		private SQLServerBackupFeature _SQLBackupFeature;

		private ICollection<IDatabaseBackupUploadTransferTask> ScheduledTransfers {
			get;
			set;
		}

		public bool AlwaysPerformScheduledBackups {
			get; set;
		}

		/// <summary>
		/// Prepares the transfer group for the specified database backup task and
		/// runs the given backup action within it.
		/// </summary>
		private void PerformBackup(IDatabaseBackupTask databaseBackupTask, ITransferGroup preparedTransferGroup, GuiProviderContext guiContext, TransferGroupCallback backupPerformAction) {

			ISourceConnection srcConnection = _sourceManager.CreateConnection(CymeVelLocalPath.Wrap(Path.Combine(_SQLBackupFeature.ProfileConfiguration.TemporaryPath, databaseBackupTask.TemporaryLocalPath)));

			ITransferGroupPreparingHandle transferGroupHandle = null;

			if (preparedTransferGroup == null) {
				if(databaseBackupTask.BackupInfoIdOnServer != null) {
					preparedTransferGroup = _uploadTasksStatistics.FindDbTransferGroup((long)databaseBackupTask.BackupInfoIdOnServer, out transferGroupHandle);
					
					if(preparedTransferGroup == null || transferGroupHandle == null)
					{
						preparedTransferGroup = _uploadTasksStatistics.CreateDbTransferGroup((long)databaseBackupTask.BackupInfoIdOnServer, srcConnection, guiContext);
						transferGroupHandle = preparedTransferGroup.CreatePreparingHandle();
					}
				}
				else {
					preparedTransferGroup = _uploadTasksStatistics.CreateTransferGroup(srcConnection, guiContext);
					transferGroupHandle = preparedTransferGroup.CreatePreparingHandle();
				}
			}
			else {
				transferGroupHandle = preparedTransferGroup.CreatePreparingHandle();
			}
				
			preparedTransferGroup.OnReportSSNActConfirmed();

			try {
				backupPerformAction(preparedTransferGroup);
			}
			finally {
				transferGroupHandle.ReleaseHandle();
				preparedTransferGroup.CheckGroupObsoletion();
			}
		}

		public override void Serve() {
			ICollection<IDatabaseBackupTask> allTasks = LocalDatabase.GetAllTasks();
			foreach(IDatabaseBackupTask aTask in allTasks) {
				try {
					BackupFileNameFilter fileNameFilter = new BackupFileNameFilter(aTask.Server, aTask.DatabaseName);
					ICollection<string> filesInUpload = GetNamesOfDBBackupFilesInUpload(aTask, fileNameFilter);

					if(filesInUpload.Count == 0) {
						var backupFiles = _SQLBackupFeature.GetDBBackupFilesFromCrashRecovery(aTask);

						CleanUpStaleBackups(aTask, fileNameFilter, backupFiles);
					}
				}
				catch (Exception ex) {
					Logger.WriteException(ex);
					GuiProvider.GetGui(GuiProviderContext.InteractiveGui).PostBackgroundMessage(ex, CollectedError.Subsystem.CymeVel);
				}
			}
		}

		public void SynchronizeNow(string serverName, string databaseName, DBBackupOptions dbBackupOptions, ITransferGroup transferGroup, GuiProviderContext guiCtx) {
			Logger.WriteText("Synchronizing a DbBackup for {0}:{1}", serverName, databaseName);

			ICollection<IDatabaseBackupTask> allTasks = LocalDatabase.GetAllTasks();
			IDatabaseBackupTask dbInfo = null;

			foreach(IDatabaseBackupTask aTask in allTasks) {
				if(aTask.Server == serverName && aTask.DatabaseName == databaseName) {
					dbInfo = aTask;
					break;
				}
			}

			if(dbInfo == null) {
				Logger.WriteText(string.Format("Failed to find a DbBackup for {0}:{1}", serverName, databaseName));
				return;
			}

			PerformBackup(dbInfo, transferGroup, guiCtx, _transferGroup => {
				BackupFileNameFilter fileNameFilter = new BackupFileNameFilter(serverName, databaseName);

				PerformBackupActions(dbInfo, fileNameFilter, dbBackupOptions, _transferGroup);
			});
		}

		public void SynchronizeNow(long idOnServer, DBBackupOptions dbBackupOptions, ITransferGroup transferGroup, GuiProviderContext guiCtx) {
			Logger.WriteText("Synchronizing a DbBackup by ID {0}", idOnServer);

			ICollection<IDatabaseBackupTask> allTasks = LocalDatabase.GetAllTasks();
			IDatabaseBackupTask dbInfo = null;

			foreach(IDatabaseBackupTask aTask in allTasks) {
				if(aTask.BackupInfoIdOnServer == idOnServer) {
					dbInfo = aTask;
					break;
				}
			}

			if(dbInfo == null) {
				Logger.WriteText(string.Format("Failed to find a DbBackup by ID {0}", idOnServer));
				return;
			}

			PerformBackup(dbInfo, transferGroup, guiCtx, _transferGroup => {
				BackupFileNameFilter fileNameFilter = new BackupFileNameFilter(dbInfo.Server, dbInfo.DatabaseName);

				PerformBackupActions(dbInfo, fileNameFilter, dbBackupOptions, _transferGroup);
			});
		}

		private void PerformBackupActions(IDatabaseBackupTask databaseBackupTask, BackupFileNameFilter fileNameFilter, DBBackupOptions backupOptions, ITransferGroup preparedTransferGroup) {
			if (databaseBackupTask == null) {
				throw new ArgumentNullException("databaseBackupTask");
			}

			if (fileNameFilter == null) {
				throw new ArgumentNullException("fileNameFilter");
			}

			if (backupOptions == null) {
				throw new ArgumentNullException("backupOption");
			}

			if (preparedTransferGroup == null) {
				throw new ArgumentNullException("preparedTransferGroup");
			}

			IDisposable asyncLocker = _SQLBackupFeature.AccuireDatabaseOperationLock(databaseBackupTask.Server, databaseBackupTask.DatabaseName);
			if (asyncLocker == null) {
				Logger.WriteText(string.Format("DatabaseBackup for {0}:{1} is postponed due to already executing operations on the underlying database", databaseBackupTask.Server, databaseBackupTask.DatabaseName));
				return;
			}

			bool disposeLocker = false;
			try {
				DateTime backupTime = DateTime.Now;
				BackupInformationData backupInfo = BackupPerformer.DoBackup(databaseBackupTask, fileNameFilter, backupTime, backupOptions);

				databaseBackupTask.LastBackupStartTime = backupInfo.BackupStartDate;
				LocalDatabase.UpdateTaskData(databaseBackupTask);

				CymeVelLocalPath localBackupPath = CymeVelLocalPath.Wrap(backupInfo.PathToFile);

				using (ITransferToken transferToken = TasksManager.GetUploadToken()) {
					IDatabaseBackupUploadTransferTask taskForUploading = TransfersFactory.CreateUploadDatabaseBackupTask(
						localBackupPath, preparedTransferGroup.SourceConnection.GetInfo(localBackupPath),
						databaseBackupTask.TargetRemotePath, new UploadOverwriteDecisionProvider(GuiProvider),
						_SQLBackupFeature,
						new RemoteFileDescription(databaseBackupTask.Encrypted == 1, databaseBackupTask.Compression, false),
						transferToken, fileNameFilter.GetMediaSetSuffix(backupTime, backupInfo.Type, databaseBackupTask.Compression), 
						databaseBackupTask, backupInfo, preparedTransferGroup);
					AddDataAboutScheduledTransfer(taskForUploading);
					TasksManager.AddToQueue(taskForUploading);
				}
			}				
			catch(BackupConnectionException diffExc) {
				if (backupOptions.DifferentialBackupNotPossibleAction == DBBackupOptions.DBBackupDifferentialBackupNotPossibleAction.DoNotPerform) {
					Logger.WriteText("Differential backup not possible for {0}. No-backup action is taken, no full backup is performed", databaseBackupTask.DatabaseName);
					preparedTransferGroup.Log.Log(LogEventType.Error, diffExc, CommonErrorCode.NoErrorSpecified);
					disposeLocker = false;

					throw;
				}
				else {
					databaseBackupTask.ForceFullBackup = true;
					databaseBackupTask.IncrementalBackupsAmountSinceLastFull = 0;
					LocalDatabase.UpdateTaskData(databaseBackupTask);

					disposeLocker = true;

					if (databaseBackupTask.BackupInfoIdOnServer == null) {
						throw;
					}
				}
			}
			catch(Exception backpEx) {
				if (!disposeLocker) {
					preparedTransferGroup.Log.Log(LogEventType.Error, backpEx, CommonErrorCode.NoErrorSpecified);
				}

				throw;
			}
			finally {
				asyncLocker.Dispose();

				if (disposeLocker && databaseBackupTask.BackupInfoIdOnServer != null) {
					SynchronizeNow((long)(databaseBackupTask.BackupInfoIdOnServer), backupOptions, preparedTransferGroup, preparedTransferGroup.GuiContext);
				}
			}
		}
		
		private void CleanUpStaleBackups(IDatabaseBackupTask aTask, BackupFileNameFilter fileNameFilter, ICollection<string> backupFilesNotToBeDeleted) {
			try {
				string[] localDBFiles = Directory.GetFiles(Path.Combine(_SQLBackupFeature.ProfileConfiguration.TemporaryPath, aTask.TemporaryLocalPath));

				foreach(string lclFile in localDBFiles) {
					string fileName = Path.GetFileName(lclFile);

					if(fileNameFilter.MatchesFileName(fileName)) {
						if(!backupFilesNotToBeDeleted.Contains(fileName)) {
							try {
								File.Delete(lclFile);
							}
							catch(System.IO.IOException) {
							}
							catch (UnauthorizedAccessException) {
							}
							catch(Exception exc) {
								Logger.WriteException(exc);
							}
						}
					}
				}
			}
			catch(IOException) {
			}
			catch (UnauthorizedAccessException) {
			}
			catch(Exception exc) {
				Logger.WriteException(exc);
			}
		}

		private ICollection<string> GetNamesOfDBBackupFilesInUpload(IDatabaseBackupTask databaseBackupTask, BackupFileNameFilter fileNameFilter) {
			List<string> filesInUpload = new List<string>();
			CymeVelLocalPath dbTemporaryDirectoryPath = CymeVelLocalPath.Wrap(Path.Combine(_SQLBackupFeature.ProfileConfiguration.TemporaryPath, databaseBackupTask.TemporaryLocalPath));
			lock (_syncInfoRoot) {
				foreach(IDatabaseBackupUploadTransferTask aTask in ScheduledTransfers) {
					CymeVelLocalPath existingDBBackupFile = aTask.LocalPath;
					CymeVelLocalPath existingDBBackupFilesDirectory = existingDBBackupFile.GetParent();

					if (existingDBBackupFilesDirectory.Equals(dbTemporaryDirectoryPath) && fileNameFilter.MatchesFileName(existingDBBackupFile.GetFileName())) {
						filesInUpload.Add(existingDBBackupFile.GetFileName());
					}
				}
			}

			return filesInUpload;
		}

		public void AddDataAboutScheduledTransfer(IDatabaseBackupUploadTransferTask uploadTT) {
			lock(_syncInfoRoot) {
				ScheduledTransfers.Add(uploadTT);
				uploadTT.Updated += TransferTaskUpdatedHandler;
			}
		}

		private void TransferTaskUpdatedHandler(object sender, TransferTaskUpdatedEventArgs ev) {
			if(ev.Task.BecameObsolete || ev.Task.Status == TransferStatus.Completed || ev.Task.Status == TransferStatus.Failed) { 
				lock (_syncInfoRoot) {
					ScheduledTransfers.Remove(ev.Task as IDatabaseBackupUploadTransferTask);
				}

				ev.Task.Updated -= TransferTaskUpdatedHandler;

				if(ev.Task.Status == TransferStatus.Completed) {
					IDatabaseBackupUploadTransferTask dbTask = ev.Task as IDatabaseBackupUploadTransferTask;
					IDatabaseBackupTask dbBackupTask = LocalDatabase.GetTaskFromServer(dbTask.BackupInfoIDOnServer);

					dbBackupTask.ForceFullBackup = false;
					dbBackupTask.LastBackupTime = DateTime.Now;

					if (dbTask.BackupType == DBBackupType.Full) {
						dbBackupTask.IncrementalBackupsAmountSinceLastFull = 0;
					}
					else {
						dbBackupTask.IncrementalBackupsAmountSinceLastFull += 1;
						if (dbBackupTask.IncrementalBackupsAmountSinceLastFull > dbBackupTask.MaxIncrementalBackupsAmount) {
							dbBackupTask.IncrementalBackupsAmountSinceLastFull = (uint) dbBackupTask.MaxIncrementalBackupsAmount;
						}
					}
					LocalDatabase.UpdateTaskData(dbBackupTask);
				}
			}
		}

		protected override void HandleException(Exception e)
		{
			base.HandleException(e);
			GuiProvider.GetGui(GuiProviderContext.InteractiveGui).PostBackgroundMessage(e, CollectedError.Subsystem.CymeVel);
		}
	}
}
